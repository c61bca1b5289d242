/*
 * Describes one backup of the sites file by the moment it was taken. The first constructor reads
 * that moment from the clock and the second parses it back from a stored file name. Both then
 * derive a folder path, a clock string and a localized month name. The two constructors must keep
 * the same name layout, Year_Month_Day_H%M%S%ms, or stored backups stop parsing.
 */
using System;
using System.Windows.Interop;

namespace GalvoRa.assets.core
{
    public class BackupInfo
    {
        /// <summary>
        /// Приложение
        /// </summary>
        private JPApplication App;

        #region [=== INIT ===]
        public BackupInfo(JPApplication app)
        {
            App = app;
            // The clock is read once, so every part comes from the same moment.
            DateTime now = DateTime.Now;
            Year = now.Year.ToString();
            Month = now.Month.ToString();
            Day = now.Day.ToString();
            // Time joins hour, minute, second and millisecond with '%' and no zero padding, so
            // 9:05:07.042 gives "9%5%7%42".
            Time = now.Hour.ToString() + '%' + now.Minute.ToString() + '%' + now.Second.ToString() + '%' + now.Millisecond.ToString();

            // FullName puts '_' between the four parts and becomes the file name without
            // extension, which the second constructor splits on '_' again.
            FullName = Year + '_' + Month + '_' + Day + '_' + Time;
            TimeString = now.Hour.ToString() + ':' + now.Minute.ToString() + ':' + now.Second.ToString();
            MonthString = GetStringMonth(int.Parse(Month));
            Path = Year + '/' + Month + '/' + Day + '/';
            }
        /// <summary>
        /// Конструктор 
        /// </summary>
        /// <param name="FullName"></param>
        public BackupInfo(JPApplication app, string FullName)
        {
            App = app;
            this.FullName = FullName;
            string[] fn = FullName.Split('_');
            // Fewer than four '_' parts throws and extra parts are ignored. A Time with fewer than
            // three '%' parts, or a Month that is not a number, also throws further down.
            if (fn.Length < 4)
                throw new Exception("Incorrect backup file name!");
            Year = fn[0];
            Month = fn[1];
            Day = fn[2];
            Time = fn[3];
            TimeString = Time.Split('%')[0] + ':' + Time.Split('%')[1] + ':' + Time.Split('%')[2];
            MonthString = GetStringMonth(int.Parse(Month));


            Path = Year + '/' + Month + '/' + Day + '/';

        }
        #endregion

        public string Year { get; set; }
        public string Month { get; set; }
        public string Day { get; set; }
        public string Time { get; set; }
        public string TimeString { get; set; }
        public string MonthString { get; set; }

        public string FullName { get; set; }
        public string Path { get; set; }

        /// <summary>
        /// Maps 1 to 12 to month names from the language notes; any other number gives the literal
        /// text "null".
        /// </summary>
        private string GetStringMonth(int num)
        {

            switch (num)
            {
                case 1: return App.language.GetNote("backupsInfo.1");
                case 2: return App.language.GetNote("backupsInfo.2");
                case 3: return App.language.GetNote("backupsInfo.3");
                case 4: return App.language.GetNote("backupsInfo.4");
                case 5: return App.language.GetNote("backupsInfo.5");
                case 6: return App.language.GetNote("backupsInfo.6");
                case 7: return App.language.GetNote("backupsInfo.7");
                case 8: return App.language.GetNote("backupsInfo.8");
                case 9: return App.language.GetNote("backupsInfo.9");
                case 10: return App.language.GetNote("backupsInfo.10");
                case 11: return App.language.GetNote("backupsInfo.11");
                case 12: return App.language.GetNote("backupsInfo.12");
                default: return "null";

            }
        }


    }
}
