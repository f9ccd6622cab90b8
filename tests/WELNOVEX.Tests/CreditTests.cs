/*
 * Drives the app through AppSession, as a player and as a seller, to check credit: the balance and
 * its movements after a ticket purchase, and a credit request from creation and activation to
 * validation or cancellation. Two helpers share one session. WithActiveRequest signs in as the
 * player and leaves one active request of 1000. SellerSearches then signs in as the seller on that
 * same session and finds the request, so the two must run in that order. After each step the
 * balances are read from the session's store by entity key.
 */
extern alias api;
using ApiCreditState = api::WELNOVEX.Models.ApiModels.CreditState;

namespace WELNOVEX.Tests;

public class CreditTests
{
    [Fact]
    public void J13_TheBalanceAndEachMovementAreShown()
    {
        using var s = new AppSession();
        s.SignIn("690000004", "Play#2026");
        Assert.Contains("5000 FCFA", s.Screen);
        s.Tap("icon E145");
        s.Tap("Acheter");
        s.Run("back");
        // Going back, then tapping the element id that Find returns for the Transactions link,
        // reaches the movement list.
        s.Run($"tap {s.Find("link \"Transactions\"")}");
        Assert.Contains("(TransactionsPage)", s.Screen);
        var ticket = s.Store.Sales.Single().Dto.Ticket;
        Assert.Contains($"-{ticket.Amount}", s.Screen);
        Assert.Contains("] 5000", s.Screen);
        // The balance after the sale is 5000 minus the ticket amount; a ticket of 500 would show
        // 4500.
        Assert.Contains($"] {5000 - ticket.Amount}", s.Screen);
        Assert.Contains($"Achat ticket {ticket.SerialNumber}", s.Screen);
    }

    /// <summary>
    /// As the player, asks for a deposit (or a withdrawal) of 1000 and activates it on Credits.
    /// </summary>
    static AppSession WithActiveRequest(bool withdrawal = false)
    {
        // The session is not disposed here; each caller owns it and disposes it with using.
        var s = new AppSession();
        s.SignIn("690000004", "Play#2026");
        s.Tap(withdrawal ? "Retrait" : "Depot");
        Assert.Contains("(CreditRequestPage)", s.Screen);
        s.Type("Telephone", "690000004");
        s.Type("Montant", "1000");
        s.Tap("Creer");
        Assert.Equal("Requete de Credit: Succes", s.LastAlert);
        // Tab 3 is the Credits page, where the new request is listed as Created until Activer
        // makes it Active.
        s.Run("tab 3");
        Assert.Contains("] Created", s.Screen);
        s.Tap("Activer");
        Assert.Contains("] Active", s.Screen);
        Assert.Equal(ApiCreditState.Active, s.Store.Requests.Single().Dto.State);
        Assert.Equal(withdrawal, s.Store.Requests.Single().Dto.IsDebit);
        return s;
    }

    /// <summary>
    /// As the seller, on Credits, finds the active request of 1000 by the player's phone.
    /// </summary>
    static void SellerSearches(AppSession s, bool withdrawal = false)
    {
        s.SignIn("690000003", "Sell#2026");
        s.Run("tab 3");
        s.Type("Telephone", "690000004");
        s.Type("Montant", "1000");
        // Only a withdrawal search ticks the checkbox with the empty label, which the regex
        // matches; a deposit search leaves it unchecked.
        if (withdrawal) s.Run($"check {s.Find(@"check \(\)")}");
        s.Tap("Search");
    }

    [Fact]
    public void J14a_J14b_J14c_ADepositIsValidatedWithThePlayersCode()
    {
        using var s = WithActiveRequest();
        SellerSearches(s);
        Assert.Contains("] Active", s.Screen);
        // The player's code goes into the entry with no label; a wrong code raises an error and
        // leaves the request Active.
        s.Type("", "BAD");
        s.Tap("Valider");
        Assert.Equal("Erreur: Code du joueur incorrect", s.LastAlert);

        s.Type("", "PLY-0004");
        s.Tap("Valider");
        Assert.Equal("Validation de la Requete: Succes", s.LastAlert);
        Assert.Contains("] Completed", s.Screen);
        // A deposit of 1000 takes the seller from 50000 to 49000 and the player from 5000 to 6000.
        Assert.Equal(49000, s.Store.Entities.Single(e => e.Key == "seller").Credit);
        Assert.Equal(6000, s.Store.Entities.Single(e => e.Key == "player").Credit);
    }

    [Fact]
    public void J14a_J14c_AWithdrawalMovesTheAmountToTheSeller()
    {
        using var s = WithActiveRequest(withdrawal: true);
        SellerSearches(s, withdrawal: true);
        s.Type("", "PLY-0004");
        s.Tap("Valider");
        // A withdrawal moves the amount the other way: the seller goes from 50000 to 51000 and the
        // player from 5000 to 4000.
        Assert.Equal(51000, s.Store.Entities.Single(e => e.Key == "seller").Credit);
        Assert.Equal(4000, s.Store.Entities.Single(e => e.Key == "player").Credit);
    }

    [Fact]
    public void J14d_ASellerCancelsARequestAndNoCreditMoves()
    {
        using var s = WithActiveRequest();
        SellerSearches(s);
        s.Tap("Annuler");
        Assert.Equal(ApiCreditState.Canceled, s.Store.Requests.Single().Dto.State);
        Assert.Contains("] Canceled", s.Screen);
        // After cancellation both balances keep their starting values.
        Assert.Equal(50000, s.Store.Entities.Single(e => e.Key == "seller").Credit);
        Assert.Equal(5000, s.Store.Entities.Single(e => e.Key == "player").Credit);
    }

    [Fact]
    public void J14a_CloseLeavesWithoutARequest()
    {
        using var s = new AppSession();
        s.SignIn("690000004", "Play#2026");
        s.Run("tab 3");
        // Fermer closes the form this icon opens, and the store must stay empty, so closing
        // creates no request.
        s.Tap("icon E15B");
        s.Tap("Fermer");
        Assert.Contains("(CreditsPage)", s.Screen);
        Assert.Empty(s.Store.Requests);
    }
}
