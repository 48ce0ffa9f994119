// Stand-in for the Silverlight runtime: the members that src/ calls. What only draws is kept and not drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Markup;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public FrameworkElement RootVisual { get; set; }
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string file = resourceLocator.OriginalString.Split("component/")[1];
            using (Stream stream = component.GetType().Assembly.GetManifestResourceStream(file))
            {
                XamlReader.Read(XElement.Load(stream), component, component as FrameworkElement);
            }
        }

        internal void OnStartup() => Startup?.Invoke(this, new StartupEventArgs());
        internal void OnExit() => Exit?.Invoke(this, EventArgs.Empty);

        internal bool OnUnhandledException(Exception exception)
        {
            ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs(exception);
            UnhandledException?.Invoke(this, e);
            return e.Handled;
        }
    }

    public class StartupEventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject)
        {
            ExceptionObject = exceptionObject;
        }

        public Exception ExceptionObject { get; }
        public bool Handled { get; set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class Dispatcher
    {
        readonly Queue<Action> queue = new Queue<Action>();

        /// <summary>
        /// Silverlight's BeginInvoke returns a DispatcherOperation and runs the action from the UI
        /// thread's message loop. This one returns nothing and only queues the action, which runs
        /// when the host calls Run after a step.
        /// </summary>
        public void BeginInvoke(Action action) => queue.Enqueue(action);

        internal void Run()
        {
            while (queue.Count > 0)
                queue.Dequeue()();
        }
    }

    public class RoutedEventArgs
    {
    }

    public class FrameworkElement
    {
        object dataContext;
        bool loaded;
        readonly List<(PropertyInfo, Binding)> bindings = new List<(PropertyInfo, Binding)>();
        internal readonly Dictionary<string, FrameworkElement> Names = new Dictionary<string, FrameworkElement>();

        public string Name { get; set; }
        public FrameworkElement Parent { get; internal set; }
        public event EventHandler<RoutedEventArgs> Loaded;

        public object DataContext
        {
            get { return dataContext ?? Parent?.DataContext; }
            set { dataContext = value; }
        }

        public object FindName(string name) => Names.GetValueOrDefault(name);

        internal void Bind(PropertyInfo property, Binding binding) => bindings.Add((property, binding));

        // Bindings, then Loaded, then the children: a parent loads before them.
        internal virtual void Load()
        {
            loaded = true;
            foreach ((PropertyInfo property, Binding binding) in bindings)
                property.SetValue(this, binding.Read(DataContext));
            Loaded?.Invoke(this, new RoutedEventArgs());
            foreach (FrameworkElement child in Visuals().ToList())
                child.Load();
        }

        internal FrameworkElement Adopt(FrameworkElement child)
        {
            child.Parent = this;
            if (loaded)
                child.Load();
            return child;
        }

        internal virtual IEnumerable<FrameworkElement> Visuals() => Enumerable.Empty<FrameworkElement>();
        internal IEnumerable<FrameworkElement> Tree() => Visuals().SelectMany(visual => visual.Tree()).Prepend(this);

        // What a leaf shows on its own line; a cell or a tree node shows what its leaves show.
        internal virtual string Shows => null;
        internal string Shown() => Shows ?? string.Join(" ", Visuals().Select(visual => visual.Shown()));
        internal virtual IEnumerable<string> Lines() => Visuals().SelectMany(visual => visual.Screen());
        internal IEnumerable<string> Screen() => Lines().Select(line => "  " + line).Prepend(string.Join(" ", new[] { GetType().Name, Name, Shows }.Where(part => part != null)));
    }

    public class DataTemplate
    {
        internal XElement Content { get; set; }

        public object LoadContent() => XamlReader.Read(Content, null, null);
    }
}

namespace System.Windows.Controls
{
    public enum Orientation
    {
        Horizontal,
        Vertical
    }

    public class UserControl : FrameworkElement
    {
        public FrameworkElement Content { get; set; }

        internal override IEnumerable<FrameworkElement> Visuals() => new[] { Content };
    }

    public class Panel : FrameworkElement
    {
        public string Background { get; set; }
        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();

        internal override IEnumerable<FrameworkElement> Visuals() => Children;
    }

    public class Grid : Panel
    {
        static readonly Dictionary<FrameworkElement, int> columns = new Dictionary<FrameworkElement, int>();

        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();

        public static void SetColumn(FrameworkElement element, int value) => columns[element] = value;
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public class ColumnDefinition
    {
        public string Width { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
        public string FontWeight { get; set; }
        public double FontSize { get; set; }

        internal override string Shows => Text;
    }

    public class ComboBox : FrameworkElement
    {
        object selectedItem;

        public List<object> Items { get; } = new List<object>();
        public string DisplayMemberPath { get; set; }
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public IEnumerable ItemsSource
        {
            set
            {
                Items.Clear();
                // The source's items are copied once. Unlike Silverlight, later changes to an
                // observable source are not shown, there is no getter, and a null source throws
                // here instead of clearing the list.
                Items.AddRange(value.Cast<object>());
            }
        }

        public object SelectedItem
        {
            get { return selectedItem; }
            set
            {
                object removed = selectedItem;
                if (Equals(removed, value))
                    return;
                selectedItem = value;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(removed == null ? new object[0] : new[] { removed }, value == null ? new object[0] : new[] { value }));
            }
        }

        internal string Display(object item) => (DisplayMemberPath == null ? item : new Binding(DisplayMemberPath).Read(item))?.ToString();

        internal override string Shows => Display(selectedItem) + " (" + string.Join(", ", Items.Select(Display)) + ")";
    }

    public class SelectionChangedEventArgs
    {
        public SelectionChangedEventArgs(IList removedItems, IList addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList RemovedItems { get; }
        public IList AddedItems { get; }
    }
}

namespace System.Windows.Data
{
    public class Binding
    {
        public Binding(string path)
        {
            Path = path;
        }

        public string Path { get; }

        /// <summary>
        /// Only a single property name is looked up. A dotted or indexed path, which Silverlight
        /// follows step by step, gives null here, as do a null source and a missing property.
        /// </summary>
        internal object Read(object source) => source?.GetType().GetProperty(Path)?.GetValue(source);
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        // No script engine here: the script goes to the host's output.
        public object Eval(string code)
        {
            Silverlight.Host.Output.WriteLine(code);
            return null;
        }
    }
}

namespace System.Windows.Documents
{
    public class Inline
    {
    }
}

namespace System.Windows.Ink
{
    public class Stroke
    {
    }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard
    {
    }
}
