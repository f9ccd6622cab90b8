namespace WELNOVEX.Tests;

public class SignInTests
{
    [Fact]
    public void J01_SignInOpensTheShellAndIsRestoredAfterARestart()
    {
        using var s = new AppSession();
        Assert.Contains("(LoginPage)", s.Screen);
        s.SignIn("690000002", "Dist#2026");
        Assert.Contains("(TicketsPage)", s.Screen);
        Assert.Contains("190000 FCFA", s.Screen);

        s.Restart();
        Assert.Contains("(TicketsPage)", s.Screen);
    }
}
