/*
 * Checks rules outside the page flow. BaseClientServiceTests builds an AccountsService whose named
 * APIClient HttpClient uses a fake handler, so each test picks the reply and checks how it maps to
 * an ApiResponse. ViewModelRuleTests resolves view models and helpers from the running app to
 * check input validation, defaults taken from the order and its subject, one-time directory
 * loading and the saved preference data read back.
 */
extern alias api;
using System.Net;
using Microsoft.Extensions.DependencyInjection;
using WELNOVEX.Models;
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;
using WELNOVEX.ViewModels;

namespace WELNOVEX.Tests;

public class BaseClientServiceTests
{
    /// <summary>
    /// Returns whatever the reply function gives, or lets its exception propagate, without any
    /// network traffic.
    /// </summary>
    sealed class FakeHandler(Func<HttpResponseMessage> reply) : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) => Task.FromResult(reply());
    }

    /// <summary>
    /// The fake handler replaces the primary handler, so the base address is used only as text and
    /// is never contacted.
    /// </summary>
    static AccountsService Service(Func<HttpResponseMessage> reply, string baseAddress = "http://127.0.0.1:9/api")
    {
        var services = new ServiceCollection();
        services.AddHttpClient("APIClient", c => c.BaseAddress = new Uri(baseAddress))
            .ConfigurePrimaryHttpMessageHandler(() => new FakeHandler(reply));
        return new AccountsService(services.BuildServiceProvider().GetRequiredService<IHttpClientFactory>());
    }

    static HttpResponseMessage Reply(HttpStatusCode status, string body, string reason = null) =>
        new(status) { Content = new StringContent(body), ReasonPhrase = reason };

    [Fact]
    public async Task A422BodyIsReadWhileOtherFailuresKeepStatusAndReason()
    {
        // A 422 reply has its JSON body parsed, so the server's error text comes through.
        var refused = await Service(() => Reply(HttpStatusCode.UnprocessableEntity, "{\"success\":false,\"error_code\":422,\"error\":\"Numero deja utilise\"}")).GetCurrentUserAsync();
        Assert.Equal("Numero deja utilise", refused.Error);

        // Other failures keep the numeric status, here 500, and use the reason phrase as the error
        // instead of the body.
        var failed = await Service(() => Reply(HttpStatusCode.InternalServerError, "boom", "Server Broke")).GetCurrentUserAsync();
        Assert.False(failed.Success);
        Assert.Equal(500, failed.ErrorCode);
        Assert.Equal("Server Broke", failed.Error);
    }

    [Fact]
    public async Task ExceptionsUnreadableBodiesAndNullBecomeFailures()
    {
        // A thrown exception, a body that is not JSON and a JSON null all come back as error code
        // 423. A thrown exception keeps its message as the error.
        var thrown = await Service(() => throw new HttpRequestException("no route")).GetCurrentUserAsync();
        Assert.Equal(423, thrown.ErrorCode);
        Assert.Equal("no route", thrown.Error);

        var unreadable = await Service(() => Reply(HttpStatusCode.OK, "<html>")).GetCurrentUserAsync();
        Assert.Equal(423, unreadable.ErrorCode);

        var empty = await Service(() => Reply(HttpStatusCode.OK, "null")).GetCurrentUserAsync();
        Assert.Equal(423, empty.ErrorCode);
        Assert.Equal("CAST response error", empty.Error);
    }

    [Theory]
    [InlineData("http://uat.service.example/api", "UAT")]
    [InlineData("http://api.service.example/api", "DEV")]
    [InlineData("https://api.welnovex.com/api", "PROD")]
    public void EnvironmentIsReadFromTheBaseAddress(string baseAddress, string environment)
    {
        // Only Environment is read here, so the reply function is never called; the name comes
        // from the base address alone.
        Assert.Equal(environment, Service(() => null, baseAddress).Environment);
    }
}

public class ViewModelRuleTests
{
    [Fact]
    public void ComputeWinningRefusesAZeroCountOrPrizeAndTakesItsDefaultsFromTheOrderAndSubject()
    {
        using var s = new AppSession();
        s.SignIn("690000002", "Dist#2026");
        var vm = s.App.Services.GetRequiredService<ComputeWinningViewModel>();
        var distributor = s.Store.Entities.Single(e => e.Key == "distributor");
        s.App.Do(() =>
        {
            // A count of 0 and a prize of 0 are each refused with the same alert, and nothing is
            // added to WinningByMultiplicator.
            vm.AddCustomWinningAsync(0, 500);
            vm.AddWinningByMultiplicatorAsync(1, 0);
            vm.SetDefaultValues(new TicketOrderDto { SubjectId = distributor.Id, SubjectType = TicketOrderSubjectType.Distributor, Amount = 2000 });
        });
        Assert.Equal(new[] { "Erreur: Les champs ne doivent pas etre null", "Erreur: Les champs ne doivent pas etre null" }, s.App.Alerts.TakeLast(2));
        Assert.Empty(vm.WinningByMultiplicator);
        Assert.Equal(2000, vm.TicketAmount);
        Assert.Equal(FabricAlgorithm.Random, vm.SelectedAlgorithm);
        // For a ticket of 2000 and a known distributor, the defaults give custom prizes of 1000
        // and 2500 and the Random algorithm.
        Assert.Equal(new[] { 1000m, 2500m }, vm.CustomWinnings.Select(c => c.Prize));

        var other = s.App.Services.GetRequiredService<ComputeWinningViewModel>();
        // An unknown subject id raises Entite introuvable, yet the amount is still used. The
        // ticket amount is 300, the minimum win is 250, and there are no custom prizes.
        s.App.Do(() => other.SetDefaultValues(new TicketOrderDto { SubjectId = Guid.NewGuid(), SubjectType = TicketOrderSubjectType.Platform, Amount = 300 }));
        Assert.Equal("Erreur: Entite introuvable", s.LastAlert);
        Assert.Equal(300, other.TicketAmount);
        Assert.Equal(250, other.MinWinAmount);
        Assert.Empty(other.CustomWinnings);
    }

    [Fact]
    public void CreatePlatformOrDistributorOffersPlatformsAndKeepsDirectoryItemsFetchedOnce()
    {
        using var s = new AppSession();
        var platform = s.Store.Entities.Single(e => e.Key == "platform");
        // Adds a second platform under the first one; the Platforme picker then lists only this
        // new platform.
        s.Store.CreateEntity(platform.Type, platform.Id, null, "Plateforme Sud", "690000010", "Sud#2026");
        s.Store.DirectoryItems.Add(new api::WELNOVEX.Models.ApiModels.Dto.DirectoryItemDto { Id = Guid.NewGuid(), Kind = "language", DisplayName = "Francais" });
        s.SignIn("690000001", "Plat#2026");
        s.Run("tab 5");
        s.Tap("Platforme/Distributeur");
        Assert.Contains("picker (Platforme): - [0=Plateforme Sud]", s.Screen);
        Assert.Contains("picker (Pays): - [0=Cameroun, 1=Senegal]", s.Screen);
        Assert.Contains("picker (Monaie): - [0=XAF, 1=XOF]", s.Screen);
        // After the first load, five directory items are cached in preferences, and the language
        // added above is one of them.
        Assert.Equal(5, PreferencesServiceHelper.GetPreferenceData().DirectoryItems.Length);

        // An item added after the first fetch must not appear, because the items are fetched once
        // and then reused.
        s.Store.DirectoryItems.Add(new api::WELNOVEX.Models.ApiModels.Dto.DirectoryItemDto { Id = Guid.NewGuid(), Kind = "country", DisplayName = "Mali" });
        s.Run("back");
        s.Tap("Platforme/Distributeur");
        Assert.DoesNotContain("Mali", s.Screen);
    }

    [Fact]
    public void PreferenceDataReadsBackWhatWasSavedAndNothingAsNull()
    {
        using var s = new AppSession();
        // With nothing saved yet, the preference data reads as null.
        Assert.Null(PreferencesServiceHelper.GetPreferenceData());
        PreferencesServiceHelper.SavePreferenceData(new PreferenceData
        {
            AuthResponse = new ApiResponse<AuthTokenDto> { Success = true, Body = new AuthTokenDto { Token = "T1", ParentSubjectType = EntitySubjectType.Seller } },
            DirectoryItems = new[] { new DirectoryItemDto { Kind = "country", DisplayName = "Cameroun" } }
        });
        var data = PreferencesServiceHelper.GetPreferenceData();
        Assert.Equal("T1", data.AuthResponse.Body.Token);
        Assert.Equal(EntitySubjectType.Seller, data.AuthResponse.Body.ParentSubjectType);
        Assert.Equal("Cameroun", data.DirectoryItems.Single().DisplayName);
    }
}
