namespace ComboBoxesPerRow_SL
{
    /// <summary>
    /// Plain holder without change notification; bound controls do not see later changes to
    /// Continent or SelectedCountry.
    /// </summary>
    public class MyBusinessObject
    {
        private string _continent;
        private int _selectedCountry;
        public MyBusinessObject(string continent, int selectedCountry)
        {
            this.Continent = continent;
            this.SelectedCountry = selectedCountry;
        }

        public string Continent
        {
            get { return _continent; }
            set { _continent = value; }
        }
        /// <summary>
        /// Holds a Country.ID, not a list index, and is only meaningful within the list for its
        /// continent.
        /// </summary>
        public int SelectedCountry
        {
            get { return _selectedCountry; }
            set { _selectedCountry = value; }
        }

    }
}
