/*
 * Holds one key–value pair with a read-only flag for an editing view, and exposes the standard
 * property-change event plus a helper that raises it by property name.
 */
using System.ComponentModel;

namespace GalvoRa.assets.core
{
    public class FieldForEdit : INotifyPropertyChanged
    {
        public string Key { get; set; }

        public string Value { get; set; }

        public bool IsReadOnly { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
