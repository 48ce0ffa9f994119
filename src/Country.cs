/*
 * Holds one selectable country: an integer ID, which the combo box matches against the
 * SelectedCountry of a row, and a Name that it shows as display text.
 */
namespace ComboBoxesPerRow_SL
{
    public class Country
    {
        private int _id;
        private string _name;
        public Country(int id, string name)
        {
            this.Name = name;
            this.ID = id;
        }

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

    }
}
