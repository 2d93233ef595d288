/*
 * Holds one palette entry's index, name and swatch color, with an enable flag that notifies
 * listeners when it changes.
 */
using System.ComponentModel;

namespace PrinterPreferences
{
    public class RibbonColorItem : INotifyPropertyChanged
    {
        public int PaletteIndex { get; set; }
        public string Name { get; set; }

        public string SwatchColor { get; set; }

        private bool isEnabled = true;
        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                // Assigning the current value returns early, so no event fires; only IsEnabled
                // raises PropertyChanged, and the other properties change silently.
                if (isEnabled == value) return;
                isEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The null-conditional invoke skips raising the event when no handler is attached.
        /// </summary>
        void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
