extern alias api;
using ApiOrderState = api::WELNOVEX.Models.ApiModels.OrderState;
using ApiTicketState = api::WELNOVEX.Models.ApiModels.TicketState;

namespace WELNOVEX.Tests;

public class OrderTests
{
    /// <summary>
    /// As the distributor, on MyCommands, adds an order of 10 tickets at 1000 for itself.
    /// </summary>
    static AppSession WithNewOrder()
    {
        var s = new AppSession();
        s.SignIn("690000002", "Dist#2026");
        s.Run("tab 2");
        s.Tap("icon E145");
        s.Pick("", "Distrib Nord");
        s.Type("Quantity", "10");
        s.Type("Montant", "1000");
        s.Tap("Ajouter une Commande");
        return s;
    }

    /// <summary>
    /// Reads the order from the store on each call, so every assertion sees the state left by the
    /// latest step.
    /// </summary>
    static api::WELNOVEX.Models.ApiModels.Dto.TicketOrderDto NewOrder(AppSession s) => s.Store.Orders.Single(o => o.SerialNumber == "CMD-0002");

    /// <summary>
    /// Generates the new order, then shares it as 2 x 5000 and 1 x (2 x the ticket amount).
    /// </summary>
    static void GenerateAndShare(AppSession s)
    {
        s.Tap("Generer");
        s.Tap("Gains");
        Share(s);
    }

    /// <summary>
    /// Requires the prize page. It taps '-' twice, then enters 2 tickets at 5000 with index 1 of
    /// the Nombre field. It taps the '+' buttons at index 1 and 2 and submits with Gains. The
    /// result test expects two prizes of 5000 and one of 2000.
    /// </summary>
    static void Share(AppSession s)
    {
        Assert.Contains("(ComputeWinningPage)", s.Screen);
        s.Tap("-");
        s.Tap("-");
        s.Type("Nombre", "2", 1);
        s.Type("Montant", "5000");
        s.Tap("+", 1);
        s.Tap("+", 2);
        s.Tap("Gains");
    }

    [Fact]
    public void J08b_AnOrderIsAddedAsCreatedAndAZeroQuantityIsRefused()
    {
        using var s = WithNewOrder();
        Assert.Equal("Ajouter une Commande: Succes", s.LastAlert);
        Assert.Contains("(CommandsPage)", s.Screen);
        Assert.Contains("CMD-0002", s.Screen);
        Assert.Equal(ApiOrderState.Created, NewOrder(s).State);

        s.Tap("icon E145");
        s.Pick("", "Distrib Nord");
        s.Type("Quantity", "0");
        s.Tap("Ajouter une Commande");
        Assert.Equal("Erreur: Les champs ne doivent pas etre null", s.LastAlert);
        // The refused order adds nothing, so the store still holds exactly two orders.
        Assert.Equal(2, s.Store.Orders.Count);
    }

    [Fact]
    public void J08c_GenerateMakesTheOrdersTickets()
    {
        using var s = WithNewOrder();
        s.Tap("Generer");
        Assert.Equal(ApiOrderState.Generated, NewOrder(s).State);
        // Generation creates the ordered quantity, 10 tickets linked to the order by OrderId.
        Assert.Equal(10, s.Store.Tickets.Count(t => t.OrderId == NewOrder(s).Id));
        Assert.Contains("Generated", s.Screen);
    }

    [Fact]
    public void J08d_J08a_SharingSetsThePrizesAndTheDetailsShowTheReport()
    {
        using var s = WithNewOrder();
        s.Tap("Generer");
        s.Tap("Gains");
        Assert.Contains("entry (Prix du Ticket): 1000", s.Screen);
        Assert.Contains("[17] 4", s.Screen);
        Assert.Contains("2500", s.Screen);
        Share(s);
        Assert.Contains("(CommandsPage)", s.Screen);
        var order = NewOrder(s);
        Assert.Equal(ApiOrderState.Completed, order.State);
        // Two prizes of 5000 and one of 2000 give 3 winning tickets, and the other 7 of the 10
        // have prize 0. The detail total of 12000 is 5000 + 5000 + 2000.
        Assert.Equal(3, order.Report.TotalWinningTicketCount);
        Assert.Equal(new[] { 0m, 0, 0, 0, 0, 0, 0, 2000, 5000, 5000 }, s.Store.Tickets.Where(t => t.OrderId == order.Id).Select(t => t.Prize).Order());

        s.TapItem("CMD-0002");
        Assert.Contains("(CommandDetailPage)", s.Screen);
        Assert.Contains("5000 FCFA :", s.Screen);
        Assert.Contains("2 tickets", s.Screen);
        Assert.Contains("2000 FCFA :", s.Screen);
        Assert.Contains("12000", s.Screen);
    }

    [Fact]
    public void J08e_J08f_PayDebitsTheSubjectAndLockPutsTheTicketsOnSale()
    {
        using var s = WithNewOrder();
        GenerateAndShare(s);
        var distributor = s.Store.Entities.Single(e => e.Key == "distributor");
        // The credit is set directly on the store entity to test both sides of the balance check.
        distributor.Credit = 9999;
        s.Tap("Payer");
        Assert.Equal("Erreur: Credit insuffisant: Distrib Nord a 9999", s.LastAlert);
        Assert.Equal(ApiOrderState.Completed, NewOrder(s).State);

        distributor.Credit = 190000;
        s.Tap("Payer");
        // Payment takes 190000 down to 180000, a debit of 10000, which equals 10 tickets at 1000.
        Assert.Equal(180000, distributor.Credit);
        Assert.Equal(ApiOrderState.Paid, NewOrder(s).State);

        s.Tap("Sceller");
        Assert.Equal(ApiOrderState.Packed, NewOrder(s).State);
        // Packing sets every ticket of the order to Active.
        Assert.All(s.Store.Tickets.Where(t => t.OrderId == NewOrder(s).Id), t => Assert.Equal(ApiTicketState.Active, t.State));
    }

    [Fact]
    public void J08g_ACreatedOrderIsCanceled()
    {
        using var s = WithNewOrder();
        s.Tap("Annuler");
        Assert.Equal(ApiOrderState.Canceled, NewOrder(s).State);
        // Once the order is canceled, the Generer button no longer appears on the screen.
        Assert.DoesNotContain("\"Generer\"", s.Screen);
    }
}
