/*
 * Drives the account tab end to end. Each test signs in through an AppSession, opens the fifth tab
 * and acts on the screen by hint or caption. It then checks both the rendered text and the API's
 * Store. Tests also change Store records directly, to stand for changes made outside the app, and
 * then refresh. Edits share a helper that saves a row and reopens it, and the creation tests
 * finish by signing in as the new accounts.
 */
extern alias api;
using ApiState = api::WELNOVEX.Models.ApiModels.LormedorEntityState;

namespace WELNOVEX.Tests;

public class AccountTests
{
    /// <summary>
    /// SignIn restarts the app signed out unless the login page is showing, so every session starts
    /// from a fresh login. "tab 5" is a 1-based tab number, which the host's tab command turns into
    /// index 4.
    /// </summary>
    static AppSession AccountOf(string phone, string password)
    {
        var s = new AppSession();
        s.SignIn(phone, password);
        s.Run("tab 5");
        return s;
    }

    [Fact]
    public void J03_MyAccountShowsTheAccountAndFiltersTheEntitiesBelowIt()
    {
        using var s = AccountOf("690000001", "Plat#2026");
        Assert.Contains("Admin Centre", s.Screen);
        Assert.Contains("690000001", s.Screen);
        Assert.Contains("1,000,000", s.Screen);
        Assert.Contains("Distrib Nord", s.Screen);
        Assert.Contains("Joueur Un", s.Screen);

        // The filter matches part of a name regardless of case, since the lower-case fragment
        // still finds the row whose name has it capitalised.
        s.Type("Saisissez le nom de l entite", "gare");
        Assert.Contains("Vendeur Gare", s.Screen);
        Assert.DoesNotContain("Joueur Un", s.Screen);

        // With the name filter still set, picking User leaves exactly one item. There is no second
        // item header and no line beginning with Seller.
        s.Pick("Type", "User");
        Assert.Contains("-- item 1", s.Screen);
        Assert.DoesNotContain("-- item 2", s.Screen);
        Assert.Contains("] User", s.Screen);
        Assert.DoesNotContain("] Seller", s.Screen);

        s.Type("Saisissez le nom de l entite", "");
        Assert.Contains("Caissier Nord", s.Screen);
        // The rename goes straight into the Store, not through the app, so the new name only
        // appears if Rafraichir reloads from the API instead of reusing the loaded list.
        s.Store.Users.Single(u => u.PhoneNumber == "690000005").DisplayName = "Caissier Renomme";
        s.Tap("Rafraichir");
        Assert.Contains("Caissier Renomme", s.Screen);
        Assert.DoesNotContain("Caissier Nord", s.Screen);
    }

    [Fact]
    public void J03_APlayerSeesNoEntityList()
    {
        using var s = AccountOf("690000004", "Play#2026");
        Assert.Contains("Joueur Un", s.Screen);
        Assert.DoesNotContain("Rafraichir", s.Screen);
        Assert.DoesNotContain("Joueur/Vendeur", s.Screen);
    }

    [Fact]
    public void J04_ACreatedEntityIsActivatedAndAnotherIsCredited()
    {
        using var s = AccountOf("690000001", "Plat#2026");
        var seller = s.Store.Entities.Single(e => e.Key == "seller");
        // The second Montant entry and the first Credit button belong to the seller's row. The
        // 1500 leaves the platform, whose 1,000,000 becomes 998,500, shown with a thousands
        // separator, and the seller ends at 51500.
        s.Type("Montant", "1500", 2);
        s.Tap("Credit", 1);
        Assert.Equal("Credit: Succes", s.LastAlert);
        Assert.Equal(51500, seller.Credit);
        Assert.Equal(998500, s.Store.Entities.Single(e => e.Key == "platform").Credit);
        Assert.Contains("998,500", s.Screen);

        var player = s.Store.Entities.Single(e => e.Key == "player");
        // Forcing the player back to Created and refreshing makes an Activate button appear. After
        // it is tapped, the state is Active and no button with that caption is left.
        player.State = ApiState.Created;
        s.Tap("Rafraichir");
        s.Tap("Activate");
        Assert.Equal(ApiState.Active, player.State);
        Assert.DoesNotContain("\"Activate\"", s.Screen);
    }

    /// <summary>
    /// Opens the row, edits name and phone, updates, and reopens it to see the change.
    /// </summary>
    static void EditAndReopen(AppSession s, string item, string page, Action extraEdit = null)
    {
        s.TapItem(item);
        Assert.Contains($"({page})", s.Screen);
        s.Type("Titre", item + " Modifie");
        s.Type("Telephone", "699999999");
        extraEdit?.Invoke();
        s.Tap("Modifier");
        Assert.Equal("Modifier: Succes", s.LastAlert);
        s.Run("back");
        s.TapItem(item + " Modifie");
        Assert.Contains($"entry (Titre): {item} Modifie", s.Screen);
        Assert.Contains("entry (Telephone): 699999999", s.Screen);
    }

    [Fact]
    public void J05a_APlatformIsEditedFromItsDetails()
    {
        using var s = AccountOf("690000001", "Plat#2026");
        var platform = s.Store.Entities.Single(e => e.Key == "platform");
        // The child platform is created directly in the Store under the signed-in platform, and
        // Rafraichir is what brings it into the list.
        var child = s.Store.CreateEntity(platform.Type, platform.Id, null, "Plateforme Sud", "690000010", "Sud#2026");
        s.Tap("Rafraichir");
        EditAndReopen(s, "Plateforme Sud", "PlatformDetailsPage");
        Assert.Equal("Plateforme Sud Modifie", child.DisplayName);
    }

    [Fact]
    public void J05b_ADistributorIsEditedFromItsDetails()
    {
        using var s = AccountOf("690000001", "Plat#2026");
        EditAndReopen(s, "Distrib Nord", "DistributorDetailsPage");
        Assert.Contains("Cameroun", s.Screen);
        Assert.Equal("699999999", s.Store.Entities.Single(e => e.Key == "distributor").PhoneNumber);
    }

    [Fact]
    public void J05c_ASellerAndAPlayerAreEditedFromTheirDetails()
    {
        using var s = AccountOf("690000002", "Dist#2026");
        EditAndReopen(s, "Vendeur Gare", "SellerPlayerDetailsPage");
        Assert.Contains("SEL-0003", s.Screen);
        s.Run("back");
        EditAndReopen(s, "Joueur Un", "SellerPlayerDetailsPage");
        Assert.Contains("PLY-0004", s.Screen);
        Assert.All(s.Store.Entities.Where(e => e.Key is "seller" or "player"), e => Assert.EndsWith(" Modifie", e.DisplayName));
    }

    [Fact]
    public void J05d_AUserIsEditedAndFlaggedToChangeItsPassword()
    {
        using var s = AccountOf("690000002", "Dist#2026");
        // The host's check command toggles the box, so a box that opens checked ends unchecked.
        // The saved user then no longer requires a password update.
        EditAndReopen(s, "Caissier Nord", "UserDetailsPage", () =>
        {
            Assert.Contains("check (Modification mot de passe?): [x]", s.Screen);
            s.Check("Modification mot de passe?");
        });
        Assert.Contains("check (Modification mot de passe?): [ ]", s.Screen);
        Assert.False(s.Store.Users.Single(u => u.DisplayName == "Caissier Nord Modifie").RequirePasswordUpdate);
    }

    [Fact]
    public void J06_APlatformAndADistributorAreCreatedAndCanSignIn()
    {
        using var s = AccountOf("690000001", "Plat#2026");
        s.Tap("Platforme/Distributeur");
        s.Tap("Plateforme");
        // Tapping before country, currency and text fields are filled gives the null-fields error.
        Assert.Equal("Erreur: Les champs ne doivent pas etre null", s.LastAlert);
        s.Pick("Pays", "Senegal");
        s.Pick("Monaie", "XOF");
        s.Type("Titre", "Plateforme Ouest");
        s.Type("Telephone", "690000020");
        s.Type("Mot de Passe", "Ouest#2026");
        s.Tap("Plateforme");
        Assert.Equal("Succes: OK", s.LastAlert);
        var platform = s.Store.Entities.Single(e => e.DisplayName == "Plateforme Ouest");
        Assert.Equal("Senegal", s.Store.DirectoryItems.Single(d => d.Id == platform.CountryId).DisplayName);

        // A second tap with the same phone number is refused as already used.
        s.Tap("Plateforme");
        Assert.Equal("Erreur: Le numero 690000020 est deja utilise", s.LastAlert);

        s.Run("back");
        s.Tap("Platforme/Distributeur");
        s.Pick("Pays", "Senegal");
        s.Pick("Monaie", "XOF");
        s.Tap("Distributeur");
        Assert.Equal("Erreur: Les champs ne doivent pas etre null", s.LastAlert);
        // A distributor also needs a parent platform. Its ParentId must equal the new platform's
        // Id.
        s.Pick("Platforme", "Plateforme Ouest");
        s.Type("Titre", "Distrib Ouest");
        s.Type("Telephone", "690000021");
        s.Type("Mot de Passe", "DOuest#2026");
        s.Tap("Distributeur");
        Assert.Equal("Succes: OK", s.LastAlert);
        Assert.Equal(platform.Id, s.Store.Entities.Single(e => e.DisplayName == "Distrib Ouest").ParentId);

        // Neither sign-in starts on the login page, so SignIn restarts signed out each time, and
        // each new account lands on TicketsPage.
        s.SignIn("690000021", "DOuest#2026");
        Assert.Contains("(TicketsPage)", s.Screen);
        s.SignIn("690000020", "Ouest#2026");
        Assert.Contains("(TicketsPage)", s.Screen);
    }

    [Fact]
    public void J07_ADistributorCreatesASellerAndAPlayerAndASellerCreatesAPlayer()
    {
        using var s = AccountOf("690000002", "Dist#2026");
        s.Tap("Joueur/Vendeur");
        // The distributor picker already holds the signed-in distributor, so no pick is needed
        // before creating.
        Assert.Contains("picker (Distributeur): Distrib Nord", s.Screen);
        s.Type("Titre", "Vendeur Port");
        s.Type("Telephone", "690000030");
        s.Type("Mot de Passe", "Port#2026");
        s.Tap("Ajouter un commercial");
        Assert.Equal("Creer: Succes", s.LastAlert);
        s.Type("Titre", "Joueur Deux");
        s.Type("Telephone", "690000031");
        s.Tap("Ajouter un joueur");
        Assert.Equal("Creer: Succes", s.LastAlert);
        var distributor = s.Store.Entities.Single(e => e.Key == "distributor");
        Assert.Equal(distributor.Id, s.Store.Entities.Single(e => e.DisplayName == "Vendeur Port").ParentId);
        Assert.Equal(distributor.Id, s.Store.Entities.Single(e => e.DisplayName == "Joueur Deux").ParentId);

        // The same session is reused, signed in again as the new seller. Its create page lacks the
        // seller button, and the player it creates still gets the distributor, not the seller, as
        // parent.
        var seller = s;
        seller.SignIn("690000030", "Port#2026");
        seller.Run("tab 5");
        seller.Tap("Joueur/Vendeur");
        Assert.DoesNotContain("Ajouter un commercial", seller.Screen);
        seller.Type("Titre", "Joueur Trois");
        seller.Type("Telephone", "690000032");
        seller.Type("Mot de Passe", "Trois#2026");
        seller.Tap("Ajouter un joueur");
        Assert.Equal("Creer: Succes", seller.LastAlert);
        Assert.Equal(distributor.Id, s.Store.Entities.Single(e => e.DisplayName == "Joueur Trois").ParentId);
    }
}
