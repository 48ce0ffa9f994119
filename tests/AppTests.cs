/*
 * Runs the App through the console host with scripted commands, then checks the printed screens
 * and the data the grid ends up holding. Each test builds a fresh App, sends Host.Output to a
 * StringWriter and feeds its input lines through a StringReader. Host.Output is static and shared
 * by every test, so parallel test runs are turned off for the whole assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using ComboBoxesPerRow_SL;
using Silverlight;
using Telerik.Windows.Controls;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AppTests
{
    /// <summary>
    /// The root's type name comes first, then each child indented two more spaces per level. The
    /// grid has no columns or rows yet, so it prints only its own line.
    /// </summary>
    const string StartScreen = "TreeDragDropGrid\n  Grid LayoutRoot\n    RadTreeView tvMetalayerTree\n      Europe\n      Asia\n      Afrika\n    RadGridView gvObjects\n";

    static string Run(App app, string input, params string[] args)
    {
        return Run(app, input, args, out _);
    }

    static string Run(App app, string input, string[] args, out FrameworkElement root)
    {
        StringWriter output = new StringWriter();
        Host.Output = output;
        root = Host.Run(app, args, new StringReader(input));
        return output.ToString();
    }

    [Fact]
    public void StartShowsTheContinentTreeAndAnEmptyGrid()
    {
        Assert.Equal(StartScreen, Run(new App(), ""));
    }

    [Fact]
    public void DragOntoTheGridAddsARowAndKeepsTheNodeWhileTheTreeTakesNoDrop()
    {
        // Splitting on the root's line gives an empty piece, then the start screen, then one
        // screen per command. A message that a command prints lands at the end of the screen
        // before it.
        string[] screens = Run(new App(), "drag Asia gvObjects\ndrag Afrika tvMetalayerTree\n").Split("TreeDragDropGrid\n");

        Assert.Equal(StartScreen.Replace("gvObjects\n", "gvObjects\n      Continent | SelectedCountry\n      Asia | 0\n"), "TreeDragDropGrid\n" + screens[2]);
        Assert.Equal(screens[2], screens[3]);
    }

    [Fact]
    public void PageListsEachContinentsCountriesWithTheStoredOneSelected()
    {
        string screen = Run(new App(), "", "Page");

        Assert.Contains("      Continent | Country\n      Europe | Italy (Italy, Belgium, UK)\n      Asia | China (China, Japan, India)\n      Afrika | Morocco (Morocco, Egypt, Nigeria)\n", screen);
    }

    [Fact]
    public void ChoosingACountryStoresItsIdOnThatRowOnly()
    {
        // Row 2 means the second grid row. Its ComboBox takes the item displayed as Japan.
        Run(new App(), "select 2 Japan\n", new[] { "Page" }, out FrameworkElement page);

        List<MyBusinessObject> rows = (List<MyBusinessObject>)((RadGridView)page.FindName("RadGridView1")).ItemsSource;
        Assert.Equal(new[] { 0, 1, 0 }, rows.Select(row => row.SelectedCountry));
    }

    [Fact]
    public void AnUnhandledExceptionIsReportedToThePageAndTheAppGoesOn()
    {
        App app = new App();
        app.Startup += (sender, e) => throw new InvalidOperationException("a \"quoted\"\r\nline");

        string output = Run(app, "");

        // The message's double quotes are expected as single quotes, and its CR LF as an escaped
        // newline.
        Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight 2 Application a 'quoted'\\nline", output);
        Assert.EndsWith(StartScreen, output);
    }
}
