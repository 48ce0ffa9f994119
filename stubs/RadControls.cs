// Small working replacement for the RadControls members that src/ calls: a grid, a tree and a drag-and-drop manager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using Telerik.Windows.Controls.DragDrop;

namespace Telerik.Windows.Controls
{
    public class RadGridView : FrameworkElement
    {
        IEnumerable itemsSource;

        public bool AutoGenerateColumns { get; set; } = true;
        public List<GridViewDataColumn> Columns { get; } = new List<GridViewDataColumn>();
        internal List<object[]> Rows { get; } = new List<object[]>();

        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                itemsSource = value;
                if (value is INotifyCollectionChanged collection)
                    collection.CollectionChanged += (sender, e) => Rebuild();
                Rebuild();
            }
        }

        // A cell is the column's CellTemplate content with the row's item as DataContext, else the item's bound value.
        void Rebuild()
        {
            List<object> items = itemsSource.Cast<object>().ToList();
            if (AutoGenerateColumns && Columns.Count == 0 && items.Count > 0)
            {
                foreach (PropertyInfo property in items[0].GetType().GetProperties())
                    Columns.Add(new GridViewDataColumn { Header = property.Name, DataMemberBinding = new Binding(property.Name) });
            }
            Rows.Clear();
            foreach (object item in items)
                Rows.Add(Columns.Select(column => column.CellTemplate == null ? column.DataMemberBinding.Read(item) : Cell(column.CellTemplate, item)).ToArray());
        }

        object Cell(DataTemplate template, object item)
        {
            FrameworkElement cell = (FrameworkElement)template.LoadContent();
            cell.DataContext = item;
            return Adopt(cell);
        }

        internal override IEnumerable<FrameworkElement> Visuals() => Rows.SelectMany(row => row.OfType<FrameworkElement>());

        internal override IEnumerable<string> Lines()
        {
            if (Columns.Count > 0)
                yield return string.Join(" | ", Columns.Select(column => column.Header));
            foreach (object[] row in Rows)
                yield return string.Join(" | ", row.Select(cell => cell is FrameworkElement element ? element.Shown() : cell));
        }
    }

    public class GridViewDataColumn
    {
        public object Header { get; set; }
        public Binding DataMemberBinding { get; set; }
        public DataTemplate CellTemplate { get; set; }
    }

    public class HierarchicalDataTemplate : DataTemplate
    {
        public Binding ItemsSource { get; set; }
        public DataTemplate ItemTemplate { get; set; }
    }

    public class RadTreeViewDragEndedEventArgs
    {
        public bool Handled { get; set; }
    }

    public class RadTreeView : FrameworkElement
    {
        class Node
        {
            public FrameworkElement Element;
            public List<Node> Children;
        }

        List<Node> nodes = new List<Node>();

        /// <summary>
        /// Telerik's tree, an ItemsControl, follows its source's collection changes. Here, nodes
        /// are built only at Load and after a drag that this stub performs, so other changes to the
        /// source are not shown.
        /// </summary>
        public IEnumerable ItemsSource { get; set; }
        public DataTemplate ItemTemplate { get; set; }
        public bool IsDragDropEnabled { get; set; }
        public event EventHandler<RadTreeViewDragEndedEventArgs> PreviewDragEnded;

        internal override void Load()
        {
            nodes = Build(ItemsSource, ItemTemplate);
            base.Load();
        }

        // A node is the template's content with the item as DataContext; a HierarchicalDataTemplate's ItemsSource gives its children.
        List<Node> Build(IEnumerable items, DataTemplate template)
        {
            List<Node> built = new List<Node>();
            foreach (object item in items ?? new object[0])
            {
                FrameworkElement element = (FrameworkElement)template.LoadContent();
                element.DataContext = item;
                HierarchicalDataTemplate hierarchical = template as HierarchicalDataTemplate;
                built.Add(new Node { Element = Adopt(element), Children = Build(hierarchical?.ItemsSource?.Read(item) as IEnumerable, hierarchical?.ItemTemplate) });
            }
            return built;
        }

        static IEnumerable<Node> All(List<Node> list) => list.SelectMany(node => All(node.Children).Prepend(node));

        // Drags the node showing text onto target; false where no node shows it.
        internal bool Drag(string text, FrameworkElement target)
        {
            Node node = All(nodes).FirstOrDefault(candidate => candidate.Element.Shown() == text);
            if (node == null)
                return false;
            bool dropped = RadDragAndDropManager.Drop(node.Element.DataContext, target);
            RadTreeViewDragEndedEventArgs e = new RadTreeViewDragEndedEventArgs();
            PreviewDragEnded?.Invoke(this, e);
            if (dropped && !e.Handled)
            {
                ((IList)ItemsSource).Remove(node.Element.DataContext);
                nodes = Build(ItemsSource, ItemTemplate);
            }
            return true;
        }

        internal override IEnumerable<FrameworkElement> Visuals() => All(nodes).Select(node => node.Element);

        internal override IEnumerable<string> Lines() => Lines(nodes, "");

        static IEnumerable<string> Lines(List<Node> list, string indent) => list.SelectMany(node => Lines(node.Children, indent + "  ").Prepend(indent + node.Element.Shown()));
    }
}

namespace Telerik.Windows.Controls.DragDrop
{
    public enum DragStatus
    {
        DropPossible,
        DropComplete
    }

    public class DragDropOptions
    {
        public DragStatus Status { get; set; }
        public object Payload { get; set; }
    }

    public class DragDropQueryEventArgs
    {
        public bool QueryResult { get; set; }
    }

    public class DragDropEventArgs
    {
        public DragDropOptions Options { get; set; }
    }

    public static class RadDragAndDropManager
    {
        static readonly Dictionary<FrameworkElement, bool> allowDrop = new Dictionary<FrameworkElement, bool>();
        static readonly Dictionary<FrameworkElement, EventHandler<DragDropQueryEventArgs>> queryHandlers = new Dictionary<FrameworkElement, EventHandler<DragDropQueryEventArgs>>();
        static readonly Dictionary<FrameworkElement, EventHandler<DragDropEventArgs>> infoHandlers = new Dictionary<FrameworkElement, EventHandler<DragDropEventArgs>>();

        public static void SetAllowDrop(FrameworkElement element, bool value) => allowDrop[element] = value;

        public static void AddDropQueryHandler(FrameworkElement element, EventHandler<DragDropQueryEventArgs> handler) => queryHandlers[element] = queryHandlers.GetValueOrDefault(element) + handler;

        public static void AddDropInfoHandler(FrameworkElement element, EventHandler<DragDropEventArgs> handler) => infoHandlers[element] = infoHandlers.GetValueOrDefault(element) + handler;

        // Asks target's query handlers, then tells its info handlers DropPossible and DropComplete; true when the drop completed.
        internal static bool Drop(object item, FrameworkElement target)
        {
            DragDropQueryEventArgs query = new DragDropQueryEventArgs();
            if (allowDrop.GetValueOrDefault(target))
                queryHandlers.GetValueOrDefault(target)?.Invoke(target, query);
            if (!query.QueryResult)
                return false;
            DragDropOptions options = new DragDropOptions { Payload = new Collection<object> { item } };
            foreach (DragStatus status in new[] { DragStatus.DropPossible, DragStatus.DropComplete })
            {
                options.Status = status;
                infoHandlers.GetValueOrDefault(target)?.Invoke(target, new DragDropEventArgs { Options = options });
            }
            return true;
        }
    }
}
