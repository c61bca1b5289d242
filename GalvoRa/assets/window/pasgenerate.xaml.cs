/*
 * Builds a random password from checkbox-selected character classes and a length, using a
 * cryptographic random source, and keeps those choices in Config.Default. The constructor copies
 * the saved settings into the controls before generating, because Generate reads the checkboxes.
 * Each checkbox click and length edit saves its setting and regenerates. The last result is kept
 * in Password, which the copy button puts on the clipboard.
 */
using GalvoRa.assets.core;
using GalvoRa.Properties;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GalvoRa.assets.window
{
    /// <summary>
    /// Interaction logic for PasGenerate.xaml
    /// </summary>
    public partial class PasGenerate : Window
    {
        private JPApplication App;
        
        /// <summary>
        /// Holds the latest Generate result; it is empty when numbers, symbols and letters are all
        /// unchecked.
        /// </summary>
        public string Password { get; private set; }

        public PasGenerate(JPApplication App)
        {
            this.App = App;
            this.InitializeComponent();

            cbAbc.IsChecked = Config.Default.PassLetters;
            cbSymb.IsChecked = Config.Default.PassSymbols;
            cbAAA.IsChecked = Config.Default.PassBigLetters;
            cbaaa.IsChecked = Config.Default.PassLittleLetters;
            cb123.IsChecked = Config.Default.PassNumbers;
            this.tbPassLenght.Text = Config.Default.PassLenght.ToString();

            Generate();
        }

        private void Generate()
        {
            CryptoRandom rnd = new CryptoRandom();
            string pass = "";

            var numbers = "0123456789";
            var symbols = "!@#$%^&*()_+{}[]|*~<>";
            var letters = "abcdefghijklmnopqrstuvwxyz";

            // Runs up to the saved length; with numbers, symbols and letters all unchecked the
            // loop never runs. Each pass picks one of three classes evenly, and a pass whose class
            // is unchecked adds nothing, so only checked classes appear.
            while (pass.Length < Config.Default.PassLenght
                && (cb123.IsChecked.Value || cbSymb.IsChecked.Value || cbAbc.IsChecked.Value))
            {
                var type = rnd.Next(0, 3);
                switch (type)
                {
                    case 0: if (cb123.IsChecked.Value) pass += numbers[rnd.Next(0, numbers.Length)].ToString(); break;
                    case 1: if (cbSymb.IsChecked.Value) pass += symbols[rnd.Next(0, symbols.Length)].ToString(); break;
                    // Letter case: branch 0 gives upper when cbAAA is checked, else lower; branch
                    // 1 gives lower when cbaaa is checked, else upper. With only cbAAA checked
                    // both branches give upper; with neither checked the letters are mixed.
                    case 2: if (cbAbc.IsChecked.Value)
                        {
                            type = rnd.Next(0, 2);
                            switch (type)
                            {
                                case 0: 
                                    if (cbAAA.IsChecked.Value) pass += letters[rnd.Next(0, letters.Length)].ToString().ToUpper();
                                    else    pass += letters[rnd.Next(0, letters.Length)].ToString();
                                    break;
                                case 1: 
                                    if (cbaaa.IsChecked.Value) pass += letters[rnd.Next(0, letters.Length)].ToString();
                                    else    pass += letters[rnd.Next(0, letters.Length)].ToString().ToUpper();
                                    break;
                            }
                        }
                        break;
                }
            }

            rnd.Dispose();
            Password = pass;
            this.tbPassword.Text = pass;
        }

        /// <summary>
        /// DragMove throws InvalidOperationException unless the left mouse button is down; that
        /// exception is swallowed.
        /// </summary>
        private void DragWindow(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try {
                this.DragMove();
            }
            catch { }
        }
        private void btnCloseClick(object sender, RoutedEventArgs e) { this.DialogResult = false; this.Close(); }
        private void cbAbcClick(object sender, RoutedEventArgs e)
        {
            Config.Default.PassLetters = cbAbc.IsChecked.Value;
            Config.Default.Save();
            this.Generate();
        }
        private void cbSymbClick(object sender, RoutedEventArgs e)
        {
            Config.Default.PassSymbols = cbSymb.IsChecked.Value;
            Config.Default.Save();
            this.Generate();
        }
        private void cbAAAClick(object sender, RoutedEventArgs e)
        {
            Config.Default.PassBigLetters = cbAAA.IsChecked.Value;
            Config.Default.Save();
            this.Generate();
        }
        private void cbLittlAAAClick(object sender, RoutedEventArgs e)
        {
            Config.Default.PassLittleLetters = cbaaa.IsChecked.Value;
            Config.Default.Save();
            this.Generate();
        }
        private void btnRefreshClick(object sender, RoutedEventArgs e) { this.Generate(); }
        private void btnCopyCloseClick(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(this.Password);
            this.Close();
        }
        private void cb123Click(object sender, RoutedEventArgs e)
        {
            Config.Default.PassNumbers = cb123.IsChecked.Value;
            Config.Default.Save();
            this.Generate();
        }
        private void tbPassLenghtTC(object sender, TextChangedEventArgs e)
        {
            int count;
            int.TryParse(tbPassLenght.Text, out count);

            // TryParse leaves count at 0 on bad text, so only 1 to 99 is saved. Otherwise the text
            // is reset to 30, which raises TextChanged again; the nested call saves 30 and
            // generates, then this call generates once more.
            if (count != 0 && count > 0 && count < 100)
            {
                Config.Default.PassLenght = count;
                Config.Default.Save();
            }
            else tbPassLenght.Text = "30";

            this.Generate();
        }

        /// <summary>
        /// A Random subclass whose overrides draw from RNGCryptoServiceProvider; it must be
        /// disposed to release the provider.
        /// </summary>
        private sealed class CryptoRandom : Random, IDisposable
        {
            private readonly RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider();

            public void Dispose()
            {
                provider.Dispose();
            }

            protected override double Sample()
            {
                var bytes = new byte[8];
                provider.GetBytes(bytes);
                // Shifting 64 random bits right by 11 leaves a 53-bit integer, and dividing by
                // 2^53 gives a double in [0, 1).
                return (BitConverter.ToUInt64(bytes, 0) >> 11) / (double)(1UL << 53);
            }

            public override int Next(int minValue, int maxValue)
            {
                // An empty or reversed range returns minValue without reading random bytes.
                if (minValue >= maxValue) return minValue;

                // The long cast keeps maxValue - minValue from overflowing int. limit is the
                // largest multiple of range not above 2^32, and draws at or above it are redrawn
                // so value % range is uniform; for range 26, 2^32 % 26 = 22, so limit is
                // 4294967274.
                ulong range = (ulong)((long)maxValue - minValue);
                ulong limit = (1UL << 32) - ((1UL << 32) % range);
                var bytes = new byte[4];
                ulong value;
                do
                {
                    provider.GetBytes(bytes);
                    value = BitConverter.ToUInt32(bytes, 0);
                } while (value >= limit);

                return (int)(minValue + (long)(value % range));
            }
        }
    }
}
