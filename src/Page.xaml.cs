/*
 * Binds RadGridView1 to three sample rows, one per continent, each starting with country ID 0. The
 * source is a plain List, so rows added to it later do not show up in the grid.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ComboBoxesPerRow_SL
{
    public partial class Page : UserControl
    {
        public Page()
        {
            InitializeComponent();

            BindGrid();

        }

        void BindGrid()
        {


            List<MyBusinessObject> items = new List<MyBusinessObject>();

            items.Add(new MyBusinessObject("Europe", 0));
            items.Add(new MyBusinessObject("Asia", 0));
            items.Add(new MyBusinessObject("Afrika", 0));

            this.RadGridView1.ItemsSource = items;

        }

    }
}
