/*
 * Row data object that holds a continent name and the ID of the chosen country, raising
 * PropertyChanged whenever either property is set so that bound views update.
 */
using System.ComponentModel;

namespace ComboBoxesPerRow_SL
{
    public class MyBusinessObject : INotifyPropertyChanged
    {
        private string _continent;
        private int _selectedCountry;
        /// <summary>
        /// Both values go through the setters, but no handler can be attached yet, so construction
        /// raises no event that anyone receives.
        /// </summary>
        public MyBusinessObject(string continent, int selectedCountry)
        {
            this.Continent = continent;
            this.SelectedCountry = selectedCountry;
        }

        public string Continent
        {
            get { return _continent; }
            set
            {

                _continent = value;
                OnPropertyChanged("Continent");
            }
        }
        public int SelectedCountry
        {
            get { return _selectedCountry; }
            // Raises the event even when the new value equals the old one.
            set
            {
                _selectedCountry = value;
                OnPropertyChanged("SelectedCountry");

            }
        }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
                return;
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this,
                     new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
