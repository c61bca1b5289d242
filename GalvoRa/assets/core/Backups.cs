/*
 * Keeps timestamped copies of the sites file in a backups folder under the current directory,
 * filed in Year/Month/Day subfolders, and mirrors them in BackupFiles. Each method that changes
 * the folder ends with Load, which replaces BackupFiles with a new dictionary, so callers holding
 * the old instance must fetch it again.
 */
using GalvoRa.assets.window;
using Microsoft.Win32;
using MeldeVex.EConfig;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace GalvoRa.assets.core
{
    public class Backups
    {
        /// <summary>
        /// путь до файлов бэкапов
        /// </summary>
        private string path;
        /// <summary>
        /// Приложение
        /// </summary>
        private JPApplication App;
        /// <summary>
        /// Ключ - имя бэкапа, Значение(Считывается  при иницилизации)
        /// </summary>
        public Dictionary<BackupInfo,string> BackupFiles { get; set; }
        #region [=== INIT ===]

        public Backups(JPApplication app)
        {
            App = app;
            path = Directory.GetCurrentDirectory() + "\\backups\\";
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);

            }
            Load();

        }
        #endregion
        /// <summary>
        /// Создает бэкап
        /// </summary>
        /// <returns></returns>

        public bool Create()
        {
            BackupInfo bkpInfo = new BackupInfo(App);
            // Any failure, such as a missing sites file or a target that already exists, is caught
            // and returned as false, and BackupFiles is then not reloaded.
            try
            {
                if (!Directory.Exists(this.path + bkpInfo.Path))
                {
                    Directory.CreateDirectory(this.path + bkpInfo.Path);

                }
                File.Copy(App.PathSites, this.path + bkpInfo.Path + bkpInfo.FullName + ".b");
                Load();
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Удаляет все бэкапы
        /// </summary>
        public void DeleteAll()
        {
            // Deletes files of every extension in all subfolders, not just .b files; the day
            // folders themselves remain.
            string[] getBackups = Directory.GetFiles(this.path, "*.*", SearchOption.AllDirectories);

            foreach (var item in getBackups)
            {
                File.Delete(item);
            }
            Load();
        }
        /// <summary>
        /// Заполняет BackupFiles
        /// </summary>
        public void Load()
        {
            string[] getBackups = Directory.GetFiles(this.path, "*.b", SearchOption.AllDirectories);
            BackupFiles = new Dictionary<BackupInfo, string>();
            BackupInfo bkpInfo;
            foreach (var item in getBackups)
            {
                bkpInfo = new BackupInfo(App, System.IO.Path.GetFileNameWithoutExtension(item));
                // BackupInfo has no equality override, so keys compare by reference and Add never
                // meets a duplicate; the value is the full file path. A .b file whose name fails
                // to parse throws out of Load.
                BackupFiles.Add(bkpInfo, item);
            }
        }





    }
}
