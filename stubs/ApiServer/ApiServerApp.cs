// Stand-in for the app's REST back end: the routes, after the app's services (src/Services/WebApi).
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.ApiServer;

public static class ApiServerApp
{
    /// <summary>
    /// The API with its store loaded from the seed file; --urls sets where it listens.
    /// </summary>
    public static WebApplication Build(string[] args, string seedPath)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.SetMinimumLevel(LogLevel.Warning);
        builder.Services.AddSingleton(new Store(seedPath));
        builder.Services.ConfigureHttpJsonOptions(o =>
        {
            o.SerializerOptions.PropertyNamingPolicy = Store.Json.PropertyNamingPolicy;
            o.SerializerOptions.Converters.Add(Store.Json.Converters[0]);
            // A ticket's prize goes out as 0 until the ticket is scratched; the store keeps the real one.
            o.SerializerOptions.TypeInfoResolver = o.SerializerOptions.TypeInfoResolver.WithAddedModifier(t =>
            {
                if (t.Type != typeof(TicketDto)) return;
                var prize = t.Properties.Single(p => p.AttributeProvider is System.Reflection.PropertyInfo { Name: nameof(TicketDto.Prize) });
                var get = prize.Get;
                prize.Get = x => ((TicketDto)x).State == TicketState.Scratched ? get(x) : 0m;
            });
        });
        var app = builder.Build();
        var store = app.Services.GetRequiredService<Store>();
        var api = app.MapGroup("/api");

        // Runs a handler under the store's lock: its value becomes the reply's body, an ApiError a
        // 422 with its message, and a call with no valid token a 401.
        IResult Reply<T>(HttpContext http, Func<User, T> handler, bool anonymous = false)
        {
            lock (store)
            {
                User caller = null;
                var header = http.Request.Headers.Authorization.ToString();
                if (header.StartsWith("Bearer ") && store.Tokens.TryGetValue(header[7..], out var token) && token.ExpiresOn > DateTime.UtcNow)
                {
                    caller = store.UserById(token.UserId);
                }
                if (caller == null && !anonymous)
                {
                    return Results.Json(new ApiResponse<T> { Success = false, ErrorCode = 401, Error = "Non authentifie" }, statusCode: 401);
                }
                try
                {
                    return Results.Json(new ApiResponse<T> { Success = true, Body = handler(caller) });
                }
                catch (ApiError ex)
                {
                    return Results.Json(new ApiResponse<T> { Success = false, ErrorCode = 422, Error = ex.Message }, statusCode: 422);
                }
            }
        }

        static PaginnatedResponse<T[]> Page<T>(IEnumerable<T> items)
        {
            var data = items.ToArray();
            return new PaginnatedResponse<T[]> { Data = data, Meta = new PageMeta { Offset = 0, Limit = data.Length, Total = data.Length } };
        }

        // Accounts
        api.MapPost("accounts/authenticate", (HttpContext h, AuthModel m) => Reply(h, _ => store.Authenticate(m), anonymous: true));
        api.MapPost("accounts/reset-password", (HttpContext h, ResetPasswordModel m) => Reply(h, u => store.ResetPassword(u, m)));
        api.MapGet("accounts/current-user", (HttpContext h) => Reply(h, store.ToDto));
        api.MapGet("accounts/parent-entity", (HttpContext h) => Reply(h, u => new CurrentUserDto { User = store.ToDto(u), ParentEntity = Store.ToEntityDto(store.Entity(u.ParentId)) }));
        api.MapGet("accounts/my-entities", (HttpContext h) => Reply(h, store.MyEntities));
        api.MapGet("accounts/directory-items", (HttpContext h) => Reply(h, _ => store.DirectoryItems.ToArray()));

        // Platforms and distributors
        api.MapPost("platforms/create", (HttpContext h, CreatePlatformModel m) => Reply(h, u =>
        {
            var caller = store.Entity(u.ParentId);
            if (caller.Type != EntitySubjectType.Platform) throw new ApiError("Seule une plateforme cree une plateforme");
            var entity = store.CreateEntity(EntitySubjectType.Platform, m.ParentPlatformId ?? caller.Id, m, m.DisplayName, m.PhoneNumber, m.Password);
            entity.MinTicketAmount = m.MinTicketAmount;
            entity.MaxTicketAmount = m.MaxTicketAmount;
            return store.ToPlatform(entity);
        }));
        api.MapGet("platforms/{id:guid}", (HttpContext h, Guid id) => Reply(h, _ => store.ToPlatform(store.Entity(id))));
        api.MapPut("platforms/{id:guid}", (HttpContext h, Guid id, UpdatePlatformModel m) => Reply(h, _ =>
        {
            var entity = store.Entity(id);
            Store.Update(entity, m, m.MinTicketAmount, m.MaxTicketAmount);
            return store.ToPlatform(entity);
        }));
        api.MapPost("distributors/create", (HttpContext h, CreateDistributorModel m) => Reply(h, u =>
        {
            if (store.Entity(m.PlatformId).Type != EntitySubjectType.Platform) throw new ApiError("Plateforme requise");
            var entity = store.CreateEntity(EntitySubjectType.Distributor, m.PlatformId, m, m.DisplayName, m.PhoneNumber, m.Password);
            entity.MinTicketAmount = m.MinTicketAmount;
            entity.MaxTicketAmount = m.MaxTicketAmount;
            return store.ToDistributor(entity);
        }));
        api.MapGet("distributors/{id:guid}", (HttpContext h, Guid id) => Reply(h, _ => store.ToDistributor(store.Entity(id))));
        api.MapPut("distributors/{id:guid}", (HttpContext h, Guid id, UpdateDistributorModel m) => Reply(h, _ =>
        {
            var entity = store.Entity(id);
            Store.Update(entity, m, m.MinTicketAmount, m.MaxTicketAmount);
            return store.ToDistributor(entity);
        }));
        // A seller creates under its own distributor, whatever distributor it names.
        PlayerSellerDto CreatePlayerOrSeller(User u, CreateEntityModel m, EntitySubjectType type)
        {
            var caller = store.Entity(u.ParentId);
            var distributorId = caller.Type == EntitySubjectType.Seller ? caller.ParentId.Value : m.DistributorId;
            if (store.Entity(distributorId).Type != EntitySubjectType.Distributor) throw new ApiError("Distributeur requis");
            if (type == EntitySubjectType.Seller && caller.Type == EntitySubjectType.Seller) throw new ApiError("Un vendeur ne cree pas de vendeur");
            return store.ToPlayerSeller(store.CreateEntity(type, distributorId, null, m.DisplayName, m.PhoneNumber, m.Password));
        }
        api.MapPost("distributors/create-seller", (HttpContext h, CreateEntityModel m) => Reply(h, u => CreatePlayerOrSeller(u, m, EntitySubjectType.Seller)));
        api.MapPost("distributors/create-player", (HttpContext h, CreateEntityModel m) => Reply(h, u => CreatePlayerOrSeller(u, m, EntitySubjectType.Player)));
        api.MapPost("distributors/activate-entity", (HttpContext h, ActivateEntity m) => Reply(h, _ => store.Activate(m)));

        // Sellers, players and users
        foreach (var resource in new[] { "sellers", "players" })
        {
            api.MapGet(resource + "/{id:guid}", (HttpContext h, Guid id) => Reply(h, _ => store.ToPlayerSeller(store.Entity(id))));
            api.MapPut(resource + "/{id:guid}", (HttpContext h, Guid id, EditEntityModel m) => Reply(h, _ =>
            {
                var entity = store.Entity(id);
                entity.DisplayName = m.DisplayName;
                entity.PhoneNumber = m.PhoneNumber;
                return store.ToPlayerSeller(entity);
            }));
        }
        api.MapGet("users/{id:guid}", (HttpContext h, Guid id) => Reply(h, _ => store.ToDto(store.UserById(id))));
        api.MapPut("users/{id:guid}", (HttpContext h, Guid id, EditUserModel m) => Reply(h, _ =>
        {
            var user = store.UserById(id);
            if (m.PhoneNumber != user.PhoneNumber && store.Users.Any(x => x.PhoneNumber == m.PhoneNumber)) throw new ApiError($"Le numero {m.PhoneNumber} est deja utilise");
            user.DisplayName = m.DisplayName;
            user.PhoneNumber = m.PhoneNumber;
            user.RequirePasswordUpdate = m.RequirePasswordUpdate;
            return store.ToDto(user);
        }));

        // Ticket orders of the caller's entity and those below it
        api.MapPost("ticket-orders/create", (HttpContext h, CreateTicketOrderModel m) => Reply(h, u =>
        {
            if (store.Subtree(store.Entity(u.ParentId)).All(e => e.Id != m.SubjectId)) throw new ApiError("Sujet hors de votre compte");
            return store.CreateOrder(m);
        }));
        api.MapGet("ticket-orders/my-orders", (HttpContext h) => Reply(h, u =>
        {
            var mine = store.Subtree(store.Entity(u.ParentId)).Select(e => e.Id).ToHashSet();
            return Page(store.Orders.Where(o => mine.Contains(o.SubjectId)).OrderByDescending(o => o.CreatedAt));
        }));
        api.MapGet("ticket-orders/{id:guid}", (HttpContext h, Guid id) => Reply(h, _ => store.Order(id)));
        api.MapPost("ticket-orders/{id:guid}/process", (HttpContext h, Guid id) => Reply(h, _ => store.Generate(id)));
        api.MapPost("ticket-orders/{id:guid}/compute", (HttpContext h, Guid id, FabricSetting m) => Reply(h, _ => store.Compute(id, m)));
        api.MapPost("ticket-orders/{id:guid}/pay", (HttpContext h, Guid id) => Reply(h, _ => store.Pay(id)));
        api.MapPost("ticket-orders/{id:guid}/pack", (HttpContext h, Guid id) => Reply(h, _ => store.Pack(id)));
        api.MapPost("ticket-orders/{id:guid}/cancel", (HttpContext h, Guid id) => Reply(h, _ => store.Cancel(id)));

        // Sales
        api.MapGet("sales/my-tickets", (HttpContext h) => Reply(h, u => Page(store.Sales.Where(s => s.BuyerId == u.ParentId).OrderByDescending(s => s.Dto.SaleOn).Select(s => s.Dto))));
        api.MapGet("sales/random-tickets/{min}/{max}", (HttpContext h, decimal min, decimal max) => Reply(h, _ =>
            store.Tickets.Where(t => t.State == TicketState.Active && t.Amount >= min && t.Amount <= max).OrderBy(_ => Random.Shared.Next()).Take(10).ToArray()));
        api.MapPost("sales/{id:guid}/sale", (HttpContext h, Guid id) => Reply(h, u => store.Buy(u, id)));
        api.MapPost("sales/{saleId:guid}/scratch/{ticketId:guid}", (HttpContext h, Guid saleId) => Reply(h, u => store.Scratch(u, saleId)));
        api.MapPost("sales/{saleId:guid}/pay/{ticketId:guid}", (HttpContext h, Guid saleId) => Reply(h, u => store.PayTicket(u, saleId)));
        api.MapGet("sales/preview-report", (HttpContext h) => Reply(h, store.Preview));
        api.MapPost("sales/create-report", (HttpContext h) => Reply(h, store.SaveReport));

        // Credit: balances, transfers, movements and players' credit requests
        api.MapPost("credit-transfers/create", (HttpContext h, CreateTransferModel m) => Reply(h, u => store.Transfer(u, m)));
        api.MapGet("credit-transfers/balance/{type}/{id:guid}", (HttpContext h, Guid id) => Reply(h, _ => store.Entity(id).Credit));
        api.MapGet("credit-transfers/transactions/{type}/{id:guid}", (HttpContext h, Guid id) => Reply(h, _ => new TransactionDto
        {
            Transactions = store.Movements.Where(m => m.EntityId == id).Select(m => m.Item).Reverse().ToArray()
        }));
        api.MapPost("credit-requests/create", (HttpContext h, CreateCreditRequestModel m) => Reply(h, u => store.CreateRequest(u, m)));
        api.MapGet("credit-requests/my-requests", (HttpContext h) => Reply(h, u =>
            Page(store.Requests.Where(r => r.PlayerId == u.ParentId || r.HandledBy == u.ParentId).Select(r => r.Dto).Reverse())));
        api.MapPost("credit-requests/{id:guid}/activate", (HttpContext h, Guid id) => Reply(h, u => store.ActivateRequest(u, id)));
        api.MapPost("credit-requests/search", (HttpContext h, CreateCreditRequestModel m) => Reply(h, _ => store.SearchRequest(m)));
        api.MapPost("credit-requests/{id:guid}/execute", async (HttpContext h, Guid id) =>
        {
            var code = await JsonSerializer.DeserializeAsync<string>(h.Request.Body);
            return Reply(h, u => store.ExecuteRequest(u, id, code));
        });
        api.MapPost("credit-requests/{id:guid}/cancel", (HttpContext h, Guid id) => Reply(h, u => store.CancelRequest(u, id)));

        return app;
    }
}
