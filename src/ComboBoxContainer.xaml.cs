/*
 * Fills a combo box with the countries of one continent and keeps the SelectedCountry of its row
 * object in step with the user's choice. On Loaded it reads the MyBusinessObject in DataContext,
 * builds the country list and selects the entry whose ID matches SelectedCountry. Later selections
 * write the chosen ID back. DataContext must hold a MyBusinessObject before Loaded fires, or the
 * casts fail.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ComboBoxesPerRow_SL
{
    public partial class ComboBoxContainer : UserControl
    {
        public ComboBoxContainer()
        {
            // Required to initialize variables
            InitializeComponent();
        }

        private void Combobox1_Loaded(object sender, RoutedEventArgs e)
        {

            // Detached first: on a re-load, resetting ItemsSource clears the selection, which the
            // handler from the earlier load must not see.
            Combobox1.SelectionChanged -= Combobox1_SelectionChanged;
            string continent = ((MyBusinessObject)this.DataContext).Continent;
            this.Combobox1.ItemsSource = GetCountriesForContinent(continent);
            Combobox1.DisplayMemberPath = "Name";
            // If no country has a matching ID, GetSelectedItem returns null and the box shows no
            // selection. For example, Asia with SelectedCountry 0 selects China.
            Combobox1.SelectedItem = this.GetSelectedItem();
            // Loaded can fire again when the cell is re-added to the tree; the handler stays attached
            // once.
            Combobox1.SelectionChanged += Combobox1_SelectionChanged;

        }

        private object GetSelectedItem()
        {
            // Compares by ID and not by reference, because each load builds new Country objects.
            foreach (Country country in this.Combobox1.Items)
            {
                if (country.ID == ((MyBusinessObject)this.DataContext).SelectedCountry)
                    return country;
            }
            return null;
        }

        void Combobox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((MyBusinessObject)this.DataContext).SelectedCountry = ((Country)e.AddedItems[0]).ID;
        }

        /// <summary>
        /// The checks are exact, case-sensitive comparisons, so any other continent string gets an
        /// empty list. IDs restart at 0 for each continent, so an ID only has meaning together with
        /// its continent.
        /// </summary>
        System.Collections.IEnumerable GetCountriesForContinent(string continent)
        {
            List<Country> countries = new List<Country>();
            if (continent == "Europe")
            {
                countries.Add(new Country(0, "Italy"));
                countries.Add(new Country(1, "Belgium"));
                countries.Add(new Country(2, "UK"));
            }
            if (continent == "Asia")
            {
                countries.Add(new Country(0, "China"));
                countries.Add(new Country(1, "Japan"));
                countries.Add(new Country(2, "India"));
            }
            if (continent == "Afrika")
            {
                countries.Add(new Country(0, "Morocco"));
                countries.Add(new Country(1, "Egypt"));
                countries.Add(new Country(2, "Nigeria"));
            }
            return countries;
        }
    }
}
