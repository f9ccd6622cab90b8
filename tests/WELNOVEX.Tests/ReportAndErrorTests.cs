/*
 * Checks the interim sales report as a seller, and checks that the error handler shows one alert
 * per error, in the order received.
 */
using Microsoft.Extensions.DependencyInjection;
using WELNOVEX.Services;

namespace WELNOVEX.Tests;

public class ReportAndErrorTests
{
    [Fact]
    public void J15_TheInterimReportCountsSalesUntilItIsSaved()
    {
        using var s = new AppSession();
        s.SignIn("690000003", "Sell#2026");
        s.BuyTicketsAt500(2);
        s.Run("back");
        s.Run("tab 4");
        Assert.Contains("(PreviewReportPage)", s.Screen);
        // After two sales at 500, the lines labeled 5 and 6 read 2 and 1000. Saving resets both to
        // 0 and stores one report.
        Assert.Matches(@"\[5\] 2\n\[6\] 1000\n", s.Screen);
        Assert.Contains("Vendeur Gare: 2 ticket(s) depuis le", s.Screen);

        s.Tap("Sauvegarder");
        Assert.Equal("Rapport: Succes", s.LastAlert);
        Assert.Matches(@"\[5\] 0\n\[6\] 0\n", s.Screen);
        Assert.Single(s.Store.Reports);
    }

    [Fact]
    public void J16_EachErrorIsShownInAnErrorAlertInTurn()
    {
        using var s = new AppSession();
        s.SignIn("690000002", "Dist#2026");
        var handler = s.App.Services.GetRequiredService<IErrorHandler>();
        // The alert count is taken first, so the assertion skips any alerts raised during sign-in.
        var before = s.App.Alerts.Count;
        s.App.Do(() =>
        {
            handler.HandleError(new InvalidOperationException("first"));
            handler.HandleError(new InvalidOperationException("second"));
        });
        Assert.Equal(new[] { "Error: first", "Error: second" }, s.App.Alerts.Skip(before));
    }
}
