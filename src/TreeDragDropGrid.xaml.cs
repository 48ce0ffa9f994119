/*
 * Shows sample continent rows in a tree and lets the user drag them into a grid, which collects
 * every dropped object. The constructor builds nested tree item templates from XAML strings, binds
 * the tree, registers drop handlers on gvObjects and binds that grid to an observable collection.
 * Each completed drop appends to that collection, so the grid updates without a rebind.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;

using System.Windows.Data;


using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
using ComboBoxesPerRow_SL;

namespace ComboBoxesPerRow_SL
{
    public partial class TreeDragDropGrid : UserControl
    {

        HierarchicalDataTemplate _itemTemplate;
        ObservableCollection<MyBusinessObject> gridviewsource;
        /// <summary>
        /// The grid is bound to the collection that exists at construction, so assigning a new one
        /// here does not rebind gvObjects.
        /// </summary>
        public ObservableCollection<MyBusinessObject> GridViewSource
        {
            get { return gridviewsource; }
            set { gridviewsource = value; }
        }

        /// <summary>
        /// Number of template levels that InstantiateTemplates builds. It must be at least 3, since
        /// the root template links to the last slot of an array of treeDepth - 2 elements.
        /// </summary>
        int treeDepth = 4;
           // Required to initialize variables
            public TreeDragDropGrid()
        {
            InitializeComponent();

            gridviewsource = new ObservableCollection<MyBusinessObject>();

            List<MyBusinessObject> data = new List<MyBusinessObject>();
            data.Add(new MyBusinessObject("Europe", 0));
            data.Add(new MyBusinessObject("Asia", 0));
            data.Add(new MyBusinessObject("Afrika", 0));

            // _itemTemplate is assigned here, so this call must come before the tree gets its
            // ItemTemplate below.
            InstantiateTemplates();

            this.tvMetalayerTree.ItemsSource = data;
            this.tvMetalayerTree.ItemTemplate = this._itemTemplate;

                RadDragAndDropManager.AddDropQueryHandler(gvObjects, OnDropQuery);
                RadDragAndDropManager.AddDropInfoHandler(gvObjects, OnDropInfo);

                this.gvObjects.ItemsSource = GridViewSource;


        }

            void OnDropQuery(object sender, DragDropQueryEventArgs e)
            {
                // Accepts every drop onto the grid, whatever is dragged.
                e.QueryResult = true;
            }
            void OnDropInfo(object sender, DragDropEventArgs e)
            {
                if (e.Options.Status == DragStatus.DropComplete)
                {
                    // The payload is a collection whose first element is the dragged item.
                    // Dropping the same item again adds it a second time.
                    MyBusinessObject dragged = (e.Options.Payload as Collection<object>)[0] as MyBusinessObject;
                    gridviewsource.Add(dragged);
                }
            }

        /// <summary>
        /// Builds the chain from the innermost level outward. With treeDepth 4 the array has two
        /// slots: slot 0 holds the plain DataTemplate for the leaves, slot 1 holds slot 0, and the
        /// root holds slot 1, giving four levels. Each level is parsed separately, so no template
        /// instance is shared.
        /// </summary>
        void InstantiateTemplates()
        {

            DataTemplate datatemplate = XamlReader.Load(this.datatemplate) as DataTemplate;
            HierarchicalDataTemplate[] hierarchicalTemplatesList = new HierarchicalDataTemplate[treeDepth - 2];
            int HierarchicalTemplateCounter = 0;
            for (int i = 1; i < treeDepth - 1; i++)
            {
                hierarchicalTemplatesList[HierarchicalTemplateCounter] = XamlReader.Load(hierarchicaldatatemplate) as HierarchicalDataTemplate;
                if (i == 1)
                {
                    hierarchicalTemplatesList[HierarchicalTemplateCounter].ItemTemplate = datatemplate;
                }
                else
                {
                    hierarchicalTemplatesList[HierarchicalTemplateCounter].ItemTemplate = hierarchicalTemplatesList[HierarchicalTemplateCounter - 1];
                }
                HierarchicalTemplateCounter++;
            }
            _itemTemplate = XamlReader.Load(hierarchicaldatatemplate) as HierarchicalDataTemplate;
            _itemTemplate.ItemTemplate = hierarchicalTemplatesList[HierarchicalTemplateCounter - 1];
        }

        private void tvMetalayerTree_PreviewDragEnded(object sender, RadTreeViewDragEndedEventArgs e)
        {
            // Marking the preview event handled stops the drag end from being processed further
            // along its route.
            e.Handled = true;
        }

        /// <summary>
        /// Shared tail of both template strings: the namespace declarations, the '&gt;' that closes
        /// the opening tag, and a body that shows the Continent of the item in bold.
        /// </summary>
        string CommonReference
        {
            get
            {
                return @"  
                                xmlns=""http://schemas.microsoft.com/winfx/2006/xaml/presentation""   
                                xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml""   
                                xmlns:telerik=""clr-namespace:Telerik.Windows.Controls;assembly=Telerik.Windows.Controls""   
                                xmlns:telerikNavigation=""clr-namespace:Telerik.Windows.Controls;assembly=Telerik.Windows.Controls.Navigation"">   
                                <StackPanel Orientation=""Horizontal"">    
                                    <TextBlock Text=""{Binding Continent}"" FontWeight=""Bold"" FontSize=""12"" />   
                                </StackPanel>   
                                ";
            }

        }
        string datatemplate
        {
            get
            {
                return " <DataTemplate x:Name=\"LayoutRoot\" " +
                    CommonReference +
                    "</DataTemplate>";
            }
        }

        string hierarchicaldatatemplate
        {
            get
            {
                // Child items at each level come from the MetadataTreeNodesList property of the
                // item.
                return " <telerik:HierarchicalDataTemplate ItemsSource=\"{Binding MetadataTreeNodesList}\" " +
                    CommonReference +
                    "</telerik:HierarchicalDataTemplate>";
            }
        }
    }
}
