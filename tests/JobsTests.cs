/*
 * Checks the word list, search, drawer menu, about page, links and exit through the example's text
 * interface. Expected terms are read from the wordbook table with the app's own DBInterface, so
 * the first test follows whatever the database holds. Lines a command prints itself, such as "open
 * ..." or the ad notice, land at the top of the screen printed after that command.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using App1;
using Xunit;

// Each test starts the example as a child process, as a user does, and reads the screens it prints.
public class JobsTests
{
    /// <summary>
    /// All commands are written up front and input is then closed, so the example's ReadLine
    /// returns null after the last one and the process ends by itself. Each screen ends in a blank
    /// line, so n commands give n + 1 screens plus one empty string at the end; a process that
    /// exits early gives fewer.
    /// </summary>
    static (string[] Screens, int ExitCode) Run(params string[] commands)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        using var process = Process.Start(start);
        foreach (var command in commands)
            process.StandardInput.WriteLine(command);
        process.StandardInput.Close();
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        return (output.Split("\n\n"), process.ExitCode);
    }

    /// <summary>
    /// Drops the title and search lines, leaving the term and description lines.
    /// </summary>
    static List<string> Rows(string screen) => screen.Split('\n').Skip(2).ToList();

    [Fact]
    public void StartShowsEveryTermInTermOrder()
    {
        var words = new DBInterface().CreateConnection().Query<Dictionarys>("select * from wordbook");
        var expected = words.OrderBy(word => word.Term, StringComparer.Ordinal).SelectMany(word => new[] { word.Term, word.Description });
        // Each word adds its term and then its description, in ordinal term order; the search line
        // ends in a space because the box starts empty.
        Assert.Equal(new[] { "Accounting Dictionary", "Search: " }.Concat(expected), Run().Screens[0].Split('\n'));
    }

    [Fact]
    public void SearchShowsTheTermsContainingTheTextInAnyCase()
    {
        var screens = Run("type dep", "type DEP", "type zzz", "type").Screens;
        var all = Rows(screens[0]);
        // The Depreciation term line and the description after it; "dep" and "DEP" must both yield
        // just that pair, and a bare "type" restores the full list.
        var depreciation = all.Skip(all.IndexOf("Depreciation")).Take(2);
        Assert.Equal(depreciation, Rows(screens[1]));
        Assert.Equal(depreciation, Rows(screens[2]));
        Assert.Empty(Rows(screens[3]));
        Assert.Equal(all, Rows(screens[4]));
    }

    [Fact]
    public void HamburgerOpensAndClosesTheDrawerAndHomeStaysOnTheWordList()
    {
        var screens = Run("tap hamburgerButton", "tap hamburgerButton", "tap hamburgerButton", "tap Home").Screens;
        Assert.EndsWith("\nFinancial Accounting Terms\nHome\nAbout Us\nRate Us\nNeed Help\nShare\nPrivacy Policy\nMore apps from BELDEBEX\nExit", screens[1]);
        // Screens 0, 2 and 4: tapping the hamburger twice, or choosing Home from the open drawer,
        // returns to the start screen.
        Assert.Equal(screens[0], screens[2]);
        Assert.Equal(screens[0], screens[4]);
    }

    [Theory]
    [InlineData("back")]
    [InlineData("tap hamburgerButton")]
    [InlineData("tap About Us")]
    public void AboutUsShowsAnAdThenTheAboutPageAndReturns(string command)
    {
        var screens = Run("tap hamburgerButton", "tap About Us", command, "tap hamburgerButton", "tap About Us").Screens;
        Assert.StartsWith("(an interstitial ad is shown)\nAbout Us\nFinancial Accounting Terms\nVersion:1.0.0.0\n", screens[2]);
        Assert.Contains("\nLike our facebook page\nPlease Rate our app if you found useful\nTry Our Other Best Apps from Example Studio \n", screens[2]);
        // Each of the three commands must return to the word list, and opening About Us again
        // shows the same ad and page.
        Assert.Equal(screens[0], screens[3]);
        Assert.Equal(screens[2], screens[5]);
    }

    [Fact]
    public void MenuItemsAndAboutPageOpenTheirLinks()
    {
        var screens = Run("tap hamburgerButton", "tap Rate Us", "tap hamburgerButton", "tap Share",
            "tap hamburgerButton", "tap Need Help", "tap hamburgerButton", "tap Privacy Policy",
            "tap hamburgerButton", "tap More apps from BELDEBEX", "tap hamburgerButton", "tap About Us",
            "tap Like our facebook page", "tap Please Rate our app if you found useful",
            "tap Try Our Other Best Apps from Example Studio", "tap http://www.studio.example").Screens;
        // Keeps only the lines that Device.OpenUri and the ad print, in the order they appeared.
        var opened = string.Join("\n", screens).Split('\n').Where(line => line.StartsWith("open ") || line.StartsWith("(an"));
        Assert.Equal(new[]
        {
            "open market://details?id=com.example.accountdictionary",
            "(an interstitial ad is shown)", "open https://fb.com/altatia",
            "(an interstitial ad is shown)", "open http://apps-developer.example",
            "open http://apps-developer.example/privacy.html",
            "open http://apps-developer.example",
            "(an interstitial ad is shown)",
            "open https://fb.com/examplestudio",
            "open market://details?id=com.example.accountdictionary",
            "open http://studio.example",
            "open http://studio.example",
        }, opened);
    }

    [Fact]
    public void ExitEndsTheAppWithCodeZero()
    {
        var (screens, exitCode) = Run("tap hamburgerButton", "tap Exit", "tap hamburgerButton");
        Assert.Equal(0, exitCode);
        // Two screens and the empty tail: the process ends at Exit before the last command prints
        // a screen.
        Assert.Equal(3, screens.Length);
    }
}
