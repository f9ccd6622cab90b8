/*
 * Checks the login screen at start, that each of the five tabs opens its page, and that every
 * concrete Page in the app assembly resolves from the services.
 */
using Microsoft.Maui.Controls;

namespace WELNOVEX.Tests;

public class StartTests
{
    [Fact]
    public void TheAppStartsOnTheLoginPage()
    {
        using var s = new AppSession();
        Assert.StartsWith("== Connexion (LoginPage)", s.Screen);
        Assert.Contains("entry (Telephone)", s.Screen);
        Assert.Contains("entry (Mot de Passe)", s.Screen);
        Assert.Contains("button \"Connexion\"", s.Screen);
    }

    [Fact]
    public void EveryTabAndEveryPageOpensWithItsResources()
    {
        using var s = new AppSession();
        s.SignIn("690000001", "Plat#2026");
        var tabs = new[] { "TicketsPage", "CommandsPage", "CreditsPage", "PreviewReportPage", "AccountPage" };
        for (var i = 0; i < tabs.Length; i++)
        {
            s.Run($"tab {i + 1}");
            Assert.Contains($"({tabs[i]})", s.Screen);
        }
        var pages = typeof(MauiProgram).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Page)) && !t.IsAbstract).ToList();
        // The lower bound of 20 makes the test fail if the type scan finds few or no pages.
        Assert.True(pages.Count >= 20);
        s.App.Do(() =>
        {
            // A page that is not registered makes GetService return null and fails here.
            foreach (var type in pages) Assert.NotNull(s.App.Services.GetService(type));
        });
    }
}
