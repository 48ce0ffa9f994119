// Stand-in for the Silverlight browser plug-in: starts the app, turns typed commands into the gestures it handles and prints the screen as text.
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace Silverlight
{
    public static class Host
    {
        public static TextWriter Output { get; set; } = Console.Out;

        public static void Run(Application app, string[] args) => Run(app, args, Console.In);

        // args[0], where given, names the app's control to show instead of RootVisual. Returns the root shown.
        public static FrameworkElement Run(Application app, string[] args, TextReader input)
        {
            FrameworkElement root = null;
            Step(app, app.OnStartup);
            Step(app, () =>
            {
                root = args.Length > 0 ? (FrameworkElement)Activator.CreateInstance(app.GetType().Assembly.GetType(app.GetType().Namespace + "." + args[0])) : app.RootVisual;
                root.Load();
            });
            Print(root);
            string line;
            while ((line = input.ReadLine()) != null)
            {
                Step(app, () => Command(root, line.Split(' ')));
                Print(root);
            }
            app.OnExit();
            return root;
        }

        // An exception goes to UnhandledException and ends the host unless handled; then the dispatcher's queue runs.
        static void Step(Application app, Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception) when (app.OnUnhandledException(exception))
            {
            }
            Deployment.Current.Dispatcher.Run();
        }

        static void Command(FrameworkElement root, string[] words)
        {
            if (words.Length == 3 && words[0] == "drag")
            {
                FrameworkElement target = root.Tree().FirstOrDefault(element => element.Name == words[2]);
                RadTreeView tree = root.Tree().OfType<RadTreeView>().FirstOrDefault();
                if (target == null)
                    Output.WriteLine("no element is named " + words[2]);
                else if (tree == null || !tree.Drag(words[1], target))
                    Output.WriteLine("no tree node shows " + words[1]);
            }
            else if (words.Length == 3 && words[0] == "select")
            {
                RadGridView grid = root.Tree().OfType<RadGridView>().FirstOrDefault();
                int row = int.TryParse(words[1], out int number) ? number - 1 : -1;
                ComboBox comboBox = grid == null || row < 0 || row >= grid.Rows.Count ? null : grid.Rows[row].OfType<FrameworkElement>().SelectMany(cell => cell.Tree()).OfType<ComboBox>().FirstOrDefault();
                object choice = comboBox?.Items.FirstOrDefault(item => comboBox.Display(item) == words[2]);
                if (choice == null)
                    Output.WriteLine("row " + words[1] + " has no " + words[2]);
                else
                    comboBox.SelectedItem = choice;
            }
            else
                Output.WriteLine("unknown command: " + string.Join(" ", words));
        }

        static void Print(FrameworkElement root)
        {
            foreach (string line in root.Screen())
                Output.WriteLine(line);
        }
    }
}
