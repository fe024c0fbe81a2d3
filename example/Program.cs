// The host's part, as the phone does it: starts the app, prints what the current page shows and
// reads commands from standard input: `type TEXT`, `tap X` and `back`.
using System;
using System.Collections.Generic;
using System.Linq;
using Syncfusion.ListView.XForms;
using Syncfusion.SfNavigationDrawer.XForms;
using Xamarin.Forms;

// App sets a NavigationPage as MainPage, so this cast holds, and each pushed page becomes its
// CurrentPage.
var navigation = (NavigationPage)new App1.App().MainPage;
var shown = new List<(string Text, Action Tap)>();
SearchBar searchBar = null;
while (true)
{
    shown.Clear();
    searchBar = null;
    // Rebuilt before every prompt, since a command can change text, rows, the drawer or the page
    // itself.
    Walk(navigation.CurrentPage, null);
    foreach (var (text, _) in shown)
        Console.WriteLine(text);
    Console.WriteLine();
    var line = Console.ReadLine();
    if (line == null)
        break;
    // The argument is all the text after the first space: "tap About Us" gives "About Us", and a
    // bare "type" gives an empty argument that empties the search box.
    var argument = line.Contains(' ') ? line.Substring(line.IndexOf(' ') + 1) : "";
    // A printed line with a tap action matches first; failing that, an x:Name on the current page
    // that names a Button is clicked, which is how "tap hamburgerButton" works.
    var tap = shown.FirstOrDefault(item => item.Tap != null && item.Text.Trim() == argument.Trim()).Tap
        ?? (navigation.CurrentPage.FindByName(argument) is Button button ? button.SendClicked : null);
    if (line == "back")
        _ = navigation.PopAsync();
    else if ((line == "type" || line.StartsWith("type ")) && searchBar != null)
        searchBar.Text = argument;
    else if (line.StartsWith("tap ") && tap != null)
        tap();
    else
        Console.WriteLine("cannot do: " + line);
}

void Walk(object shownObject, Action tap)
{
    if (shownObject == null)
        return;
    // A view's first tap recognizer becomes the action of every label beneath it, until a deeper
    // view with its own recognizer replaces it.
    if (shownObject is View view && view.GestureRecognizers.Any())
        tap = () => view.GestureRecognizers[0].SendTapped(view);
    if (shownObject is Label label && label.Text != null)
        shown.Add((label.Text, tap));
    if (shownObject is Button button && button.Text != null)
        shown.Add((button.Text, button.SendClicked));
    if (shownObject is SearchBar bar)
    {
        searchBar = bar;
        shown.Add(("Search: " + bar.Text, null));
    }
    // Tapping a label in a ListView row selects that row's item; an SfListView prints only the
    // items its filter keeps, and its rows take no tap.
    if (shownObject is ListView list)
        foreach (var item in list.ItemsSource)
            Row(list.ItemTemplate, item, () => list.SelectedItem = item);
    if (shownObject is SfListView words)
        foreach (var item in words.DataSource.DisplayItems)
            Row(words.ItemTemplate, item, null);
    if (shownObject is SfNavigationDrawer drawer)
    {
        Walk(drawer.ContentView, tap);
        if (drawer.IsOpen)
        {
            Walk(drawer.DrawerHeaderView, tap);
            Walk(drawer.DrawerContentView, tap);
        }
    }
    foreach (var child in ((Element)shownObject).Children)
        Walk(child, tap);
}

void Row(DataTemplate template, object item, Action tap)
{
    var row = (Element)template.CreateContent();
    row.BindingContext = item;
    Walk(row, tap);
}
