/*
 * Checks sign-in and the forced password change through AppSession. A valid sign-in opens the
 * tickets tab and is restored after a restart while its token is still valid. Wrong or empty input
 * keeps the login page and stores no token. The new password is accepted only when both the
 * current password and the code match.
 */
using WELNOVEX.Models;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Utilities;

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
        // The distributor's balance starts at 190000 FCFA.
        Assert.Contains("190000 FCFA", s.Screen);

        // After a restart the tickets page must come back without a new sign-in.
        s.Restart();
        Assert.Contains("(TicketsPage)", s.Screen);
    }

    [Fact]
    public void J01_WrongPasswordOrEmptyFieldStaysOnTheLoginPage()
    {
        using var s = new AppSession();
        s.SignIn("690000002", "wrong");
        Assert.Equal("Erreur: Telephone ou mot de passe incorrect", s.LastAlert);
        Assert.Contains("(LoginPage)", s.Screen);

        // The token count is taken after the failed attempt, so the empty-field attempt must add
        // no token.
        var tokens = s.Store.Tokens.Count;
        s.Type("Mot de Passe", "");
        s.Tap("Connexion");
        Assert.Equal("Erreur: Les champs ne doivent pas etre null", s.LastAlert);
        Assert.Equal(tokens, s.Store.Tokens.Count);
        Assert.Contains("(LoginPage)", s.Screen);
    }

    [Fact]
    public void J01_ASavedSignInWhoseTokenExpiredIsNotRestored()
    {
        using var s = new AppSession();
        s.SignIn("690000002", "Dist#2026");
        var data = PreferencesServiceHelper.GetPreferenceData();
        // Moving the saved expiry one minute into the past makes the restart fall back to the
        // login page.
        data.AuthResponse.Body.ExpiresOn = DateTime.UtcNow.AddMinutes(-1);
        PreferencesServiceHelper.SavePreferenceData(data);

        s.Restart();
        Assert.Contains("(LoginPage)", s.Screen);
    }

    [Fact]
    public void J02_ChangingTheRequiredPasswordLetsTheNewOneSignIn()
    {
        using var s = new AppSession();
        s.SignIn("690000005", "Temp#2026");
        Assert.Contains("(ResetPasswordPage)", s.Screen);

        // Index 1 is the current password and index 2 the new one; each wrong field gives its own
        // error.
        s.Type("Mot de Passe", "nope", 1);
        s.Type("Mot de Passe", "New#2026", 2);
        s.Type("Code", "USR-0005");
        s.Tap("Modifier");
        Assert.Equal("Erreur: Mot de passe courant incorrect", s.LastAlert);

        s.Type("Mot de Passe", "Temp#2026", 1);
        s.Type("Code", "X");
        s.Tap("Modifier");
        Assert.Equal("Erreur: Code incorrect", s.LastAlert);

        s.Type("Code", "USR-0005");
        s.Tap("Modifier");
        Assert.Equal("Change Password: Succes", s.LastAlert);
        Assert.Contains("(TicketsPage)", s.Screen);
        Assert.False(s.Store.Users.Single(u => u.PhoneNumber == "690000005").RequirePasswordUpdate);

        // Once the change is made, the old password fails and the new one signs in.
        s.SignIn("690000005", "Temp#2026");
        Assert.Contains("(LoginPage)", s.Screen);
        s.SignIn("690000005", "New#2026");
        Assert.Contains("(TicketsPage)", s.Screen);
    }

    [Fact]
    public void J02_CloseLeavesThePasswordUnchanged()
    {
        using var s = new AppSession();
        s.SignIn("690000005", "Temp#2026");
        s.Tap("Fermer");
        Assert.Contains("(TicketsPage)", s.Screen);
        // Closing skips the change: the app still reaches the tickets page, and the stored
        // password is unchanged.
        Assert.Equal("Temp#2026", s.Store.Users.Single(u => u.PhoneNumber == "690000005").Password);
    }
}
