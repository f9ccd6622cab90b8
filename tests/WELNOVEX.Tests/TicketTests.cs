/*
 * Tests ticket purchase, scratching and prize payment through AppSession. Buying signs in, buys
 * tickets at 500 and returns the open session for the test to dispose. After the screen steps,
 * each test checks credits, sales and ticket statuses in the store.
 */
extern alias api;
using ApiTicketStatus = api::WELNOVEX.Models.ApiModels.TicketStatus;

namespace WELNOVEX.Tests;

public class TicketTests
{
    /// <summary>
    /// Signs in and buys the given number of tickets at 500.
    /// </summary>
    static AppSession Buying(string phone, string password, int count)
    {
        var s = new AppSession();
        s.SignIn(phone, password);
        s.BuyTicketsAt500(count);
        return s;
    }

    [Fact]
    public void J09_J10_ABoughtTicketIsPaidForAndListedInMyTickets()
    {
        using var s = Buying("690000004", "Play#2026", 1);
        Assert.Equal("Vente Reussie: Succes", s.LastAlert);
        // After one purchase the page still shows 9 Acheter buttons, counted by splitting the
        // screen text on the quoted label.
        Assert.Equal(9, s.Screen.Split("\"Acheter\"").Length - 1);
        var player = s.Store.Entities.Single(e => e.Key == "player");
        // One ticket at 500 takes the player's credit from 5000 to 4500.
        Assert.Equal(4500, player.Credit);

        s.Run("back");
        Assert.Contains("4500 FCFA", s.Screen);
        var sale = s.Store.Sales.Single();
        Assert.Contains(sale.Dto.Ticket.Code, s.Screen);
        Assert.Contains("Pending", s.Screen);
    }

    [Fact]
    public void J09_WithTooLittleCreditNothingIsBought()
    {
        using var s = new AppSession();
        // A credit of 400 is below the price of 500, so the purchase is refused and no sale is
        // recorded.
        s.Store.Entities.Single(e => e.Key == "player").Credit = 400;
        s.SignIn("690000004", "Play#2026");
        s.Tap("icon E145");
        s.Tap("Acheter");
        Assert.Equal("Erreur: Credit insuffisant: Joueur Un a 400", s.LastAlert);
        Assert.Empty(s.Store.Sales);
    }

    [Fact]
    public void J11_ScratchingShowsWhetherTheTicketWon()
    {
        using var s = Buying("690000004", "Play#2026", 1);
        var ticket = s.Store.Sales.Single().Dto.Ticket;
        // Setting the prize directly on the sold ticket makes the scratch a win of 2500.
        ticket.Prize = 2500;
        s.Run("back");
        // Before scratching, the list shows the ticket code followed by a value of 0; afterwards
        // the same line shows 2500.
        Assert.Matches($@"\] {ticket.Code}\n +\[\d+\] 0\n", s.Screen);
        s.Tap("Gratter");
        Assert.Contains("(ScratchPage)", s.Screen);
        Assert.Contains(ticket.Code, s.Screen);
        Assert.Contains(ticket.SerialNumber, s.Screen);
        Assert.Contains("500 CFA", s.Screen);

        s.Tap("Gratter");
        Assert.Equal(ApiTicketStatus.Won, ticket.Status);
        Assert.Equal("Gratter: Vous avez gagne", s.LastAlert);
        Assert.Contains("] 2500", s.Screen);
        Assert.DoesNotContain("\"Gratter\"", s.Screen);

        s.Run("back");
        Assert.Matches($@"\] {ticket.Code}\n +\[\d+\] 2500\n", s.Screen);
        Assert.DoesNotContain("\"Gratter\"", s.Screen);
        Assert.DoesNotContain("\"Payer\"", s.Screen);
    }

    [Fact]
    public void J12_ASellerIsPaidThePrizeOfItsWinningTicket()
    {
        using var s = new AppSession();
        // Tickets that have a prize get amount 500 and all others 100, so buying at 500 takes a
        // ticket that has a prize.
        foreach (var ticket in s.Store.Tickets) ticket.Amount = ticket.Prize > 0 ? 500 : 100;
        var seller = s.Store.Entities.Single(e => e.Key == "seller");
        s.SignIn("690000003", "Sell#2026");
        s.BuyTicketsAt500(1);
        s.Run("back");
        var prize = s.Store.Sales.Single().Dto.Ticket.Prize;
        s.Tap("Gratter");
        s.Tap("Gratter");
        s.Run("back");
        // The credit is read after the purchase, so the check counts only the prize payment.
        var before = seller.Credit;
        s.Tap("Payer");
        Assert.Equal("Paiement: Succes", s.LastAlert);
        Assert.Equal(ApiTicketStatus.Paid, s.Store.Sales.Single().Dto.Ticket.Status);
        Assert.Equal(before + prize, seller.Credit);
        Assert.Contains($"{seller.Credit} FCFA", s.Screen);
    }
}
