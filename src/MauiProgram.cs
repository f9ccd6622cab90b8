/*
 * Builds the MAUI app and its dependency-injection container. It registers a named HTTP client,
 * the web API services as singletons, an error handler, and every concrete view model and page as
 * transient. It then publishes the built provider through ServiceHelper, so code the container
 * does not create can still resolve services.
 */
using WELNOVEX.Services;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;
using WELNOVEX.ViewModels;
using WELNOVEX.Views;

namespace WELNOVEX;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder.UseMauiApp<App>();

        // The back end's address: the WELNOVEX_API_URL setting, else the app's own.
        var baseUrl = Environment.GetEnvironmentVariable("WELNOVEX_API_URL") ?? BaseClientService.BASE_URL;
        // Registered under the name "APIClient". The lambda runs when a client is first created,
        // so an address that is not an absolute URI throws at that point, not here.
        builder.Services.AddHttpClient("APIClient", client => client.BaseAddress = new Uri(baseUrl));

        // Each service under its interface and its class, as one instance.
        void AddService<TInterface, TService>() where TService : class, TInterface where TInterface : class
        {
            builder.Services.AddSingleton<TService>();
            // The interface resolves through the class registration, so injecting either one
            // yields the same singleton rather than two instances.
            builder.Services.AddSingleton<TInterface>(sp => sp.GetRequiredService<TService>());
        }
        AddService<IAccountsService, AccountsService>();
        AddService<ICreditTransfersService, CreditTransfersService>();
        AddService<IDistributorsService, DistributorsService>();
        AddService<IPlatformsService, PlatformsService>();
        AddService<IPlayersService, PlayersService>();
        AddService<ISalesService, SalesService>();
        AddService<ISellersService, SellersService>();
        AddService<ITicketOrdersService, TicketOrdersService>();
        AddService<ITicketsService, TicketsService>();
        AddService<IUsersService, UsersService>();
        builder.Services.AddSingleton<IErrorHandler, ModalErrorHandler>();

        // Reflection scan over this assembly: every non-abstract type deriving, at any depth, from
        // BaseViewModel or Page is registered transient and gets a fresh instance per resolution.
        // New pages and view models therefore need no manual registration.
        foreach (var type in typeof(MauiProgram).Assembly.GetTypes()
                     .Where(t => !t.IsAbstract && (t.IsSubclassOf(typeof(BaseViewModel)) || t.IsSubclassOf(typeof(Page)))))
        {
            builder.Services.AddTransient(type);
        }

        var app = builder.Build();
        // Must come after Build. It stores the provider where ServiceHelper can reach it, which is
        // how App.CreateWindow resolves LoginPage.
        ServiceHelper.Services = app.Services;
        return app;
    }
}
