// Stand-in for the back end's data: every entity, user, order, ticket, sale, credit request and
// report, kept in memory and loaded from seed.json at start.
using System.Text.Json;
using WELNOVEX.Models.ApiModels;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.ApiServer;

/// <summary>
/// A refusal that the API answers with 422 and this message.
/// </summary>
public class ApiError(string message) : Exception(message);

public class Entity
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public string Key { get; set; }
    public EntitySubjectType Type { get; set; }
    public string Parent { get; set; }
    public Guid? ParentId { get; set; }
    public string DisplayName { get; set; }
    public string PhoneNumber { get; set; }
    public string Description { get; set; }
    public string Email { get; set; }
    public string Code { get; set; }
    public LormedorEntityState State { get; set; }
    public decimal Credit { get; set; }
    public string Country { get; set; }
    public string Currency { get; set; }
    public Guid? CountryId { get; set; }
    public Guid? CurrencyId { get; set; }
    public decimal MinTicketAmount { get; set; }
    public decimal MaxTicketAmount { get; set; }
    public FabricSetting Settings { get; set; } = new();
    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;
    public DateTime? LastReportOn { get; set; }
}

public class User
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public string Parent { get; set; }
    public Guid ParentId { get; set; }
    public string DisplayName { get; set; }
    public string PhoneNumber { get; set; }
    public string Password { get; set; }
    public string Code { get; set; }
    public LormedorEntityState State { get; set; } = LormedorEntityState.Active;
    public bool RequirePasswordUpdate { get; set; }
    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;
}

public class Sale
{
    public SoldTicketDto Dto { get; set; }
    public Guid BuyerId { get; set; }
}

public class CreditRequest
{
    public PlayerCreditRequestDto Dto { get; set; }
    public Guid PlayerId { get; set; }
    public Guid? HandledBy { get; set; }
}

public class Seed
{
    public DirectoryItemDto[] DirectoryItems { get; set; }
    public Entity[] Entities { get; set; }
    public User[] Users { get; set; }
    public SeedOrder[] Orders { get; set; }
}

public class SeedOrder
{
    public string Subject { get; set; }
    public int Quantity { get; set; }
    public decimal Amount { get; set; }
}

public class Store
{
    public List<DirectoryItemDto> DirectoryItems { get; } = new();
    public List<Entity> Entities { get; } = new();
    public List<User> Users { get; } = new();
    public Dictionary<string, (Guid UserId, DateTime ExpiresOn)> Tokens { get; } = new();
    public List<TicketOrderDto> Orders { get; } = new();
    public List<TicketDto> Tickets { get; } = new();
    public List<Sale> Sales { get; } = new();
    public List<(Guid EntityId, TransactionItemDto Item)> Movements { get; } = new();
    public List<CreditRequest> Requests { get; } = new();
    public List<(Guid EntityId, InterimReportDto Report)> Reports { get; } = new();

    public static JsonSerializerOptions Json { get; } = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
        Converters = { new System.Text.Json.Serialization.JsonStringEnumConverter() }
    };

    public Store(string seedPath)
    {
        var seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedPath), Json);
        foreach (var item in seed.DirectoryItems)
        {
            item.Id = Guid.NewGuid();
            DirectoryItems.Add(item);
        }
        foreach (var entity in seed.Entities)
        {
            entity.ParentId = Entities.FirstOrDefault(x => x.Key == entity.Parent)?.Id;
            entity.CountryId = DirectoryItems.FirstOrDefault(x => x.Code == entity.Country)?.Id;
            entity.CurrencyId = DirectoryItems.FirstOrDefault(x => x.Code == entity.Currency)?.Id;
            Entities.Add(entity);
        }
        foreach (var user in seed.Users)
        {
            user.ParentId = Entities.Single(x => x.Key == user.Parent).Id;
            Users.Add(user);
        }
        foreach (var order in seed.Orders)
        {
            var subject = Entities.Single(x => x.Key == order.Subject);
            var created = CreateOrder(new CreateTicketOrderModel { SubjectId = subject.Id, SubjectType = (TicketOrderSubjectType)subject.Type, Quantity = order.Quantity, Amount = order.Amount });
            Generate(created.Id);
            Compute(created.Id, subject.Settings);
            Pay(created.Id);
            Pack(created.Id);
        }
    }

    public static string NewCode() => Random.Shared.Next(100000, 1000000).ToString();

    public Entity Entity(Guid id) => Entities.FirstOrDefault(x => x.Id == id) ?? throw new ApiError("Entite introuvable");

    public User UserById(Guid id) => Users.FirstOrDefault(x => x.Id == id) ?? throw new ApiError("Utilisateur introuvable");

    /// <summary>
    /// The entity and every entity under it, at any depth.
    /// </summary>
    public List<Entity> Subtree(Entity root)
    {
        var found = new List<Entity> { root };
        for (var i = 0; i < found.Count; i++)
        {
            found.AddRange(Entities.Where(x => x.ParentId == found[i].Id));
        }
        return found;
    }

    #region accounts

    public AuthTokenDto Authenticate(AuthModel model)
    {
        var user = Users.FirstOrDefault(x => x.PhoneNumber == model.PhoneNumber && x.Password == model.Password)
                   ?? throw new ApiError("Telephone ou mot de passe incorrect");
        var parent = Entity(user.ParentId);
        var token = Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(24));
        var expiresOn = DateTime.UtcNow.AddHours(12);
        Tokens[token] = (user.Id, expiresOn);
        return new AuthTokenDto
        {
            Token = token,
            ExpiresOn = expiresOn,
            UserId = user.Id,
            ParentId = parent.Id,
            ParentSubjectType = parent.Type,
            RequirePasswordUpdate = user.RequirePasswordUpdate
        };
    }

    public bool ResetPassword(User user, ResetPasswordModel model)
    {
        if (user.Password != model.OldPassword) throw new ApiError("Mot de passe courant incorrect");
        if (user.Code != model.Code) throw new ApiError("Code incorrect");
        if (string.IsNullOrWhiteSpace(model.NewPassword)) throw new ApiError("Nouveau mot de passe vide");
        user.Password = model.NewPassword;
        user.RequirePasswordUpdate = false;
        return true;
    }

    public UserDto ToDto(User user) => new()
    {
        Id = user.Id,
        DisplayName = user.DisplayName,
        PhoneNumber = user.PhoneNumber,
        Code = user.Code,
        State = user.State,
        ParentId = user.ParentId,
        ParentSubjectType = Entity(user.ParentId).Type,
        RequireChangePassword = user.RequirePasswordUpdate,
        CreatedAt = user.CreatedAt
    };

    public static EntityDtoExtension ToEntityDto(Entity entity) => new()
    {
        Id = entity.Id,
        DisplayName = entity.DisplayName,
        PhoneNumber = entity.PhoneNumber,
        SubjectType = (SubjectTypes)entity.Type,
        State = entity.State,
        CurrentCredit = entity.Credit
    };

    /// <summary>
    /// The entities under the caller's own and the users of all of them, the caller left out.
    /// </summary>
    public EntityDtoExtension[] MyEntities(User caller)
    {
        var subtree = Subtree(Entity(caller.ParentId));
        var entities = subtree.Skip(1).Select(ToEntityDto);
        var users = Users.Where(u => u.Id != caller.Id && subtree.Any(e => e.Id == u.ParentId))
            .Select(u => new EntityDtoExtension { Id = u.Id, DisplayName = u.DisplayName, PhoneNumber = u.PhoneNumber, SubjectType = SubjectTypes.User, State = u.State });
        return entities.Concat(users).ToArray();
    }

    #endregion

    #region entities

    void CheckPhoneFree(string phone)
    {
        if (string.IsNullOrWhiteSpace(phone)) throw new ApiError("Numero de telephone requis");
        if (Users.Any(x => x.PhoneNumber == phone)) throw new ApiError($"Le numero {phone} est deja utilise");
    }

    /// <summary>
    /// A new entity in state Created, with a user who signs in by its phone and password.
    /// </summary>
    public Entity CreateEntity(EntitySubjectType type, Guid parentId, BaseCreateEntity details, string displayName, string phone, string password)
    {
        CheckPhoneFree(phone);
        if (string.IsNullOrWhiteSpace(password)) throw new ApiError("Mot de passe requis");
        var parent = Entity(parentId);
        var entity = new Entity
        {
            Type = type,
            ParentId = parent.Id,
            DisplayName = displayName,
            PhoneNumber = phone,
            Description = details?.Description,
            Email = details?.Email,
            CountryId = details?.CountryId,
            CurrencyId = details?.CurrencyId,
            Code = NewCode(),
            State = LormedorEntityState.Created
        };
        Entities.Add(entity);
        Users.Add(new User { ParentId = entity.Id, DisplayName = displayName, PhoneNumber = phone, Password = password, Code = NewCode() });
        return entity;
    }

    public bool Activate(ActivateEntity model)
    {
        if (model.SubjectType == nameof(EntitySubjectType.User)) UserById(model.EntityId).State = LormedorEntityState.Active;
        else Entity(model.EntityId).State = LormedorEntityState.Active;
        return true;
    }

    DirectoryItemDto Item(Guid? id) => DirectoryItems.FirstOrDefault(x => x.Id == id);

    public PlatformDto ToPlatform(Entity e) => new()
    {
        Id = e.Id,
        ParentPlatformId = e.Type == EntitySubjectType.Platform ? e.ParentId : null,
        DisplayName = e.DisplayName,
        PhoneNumber = e.PhoneNumber,
        Description = e.Description,
        Email = e.Email,
        Code = e.Code,
        State = e.State,
        CurrentCredit = e.Credit,
        MinTicketAmount = e.MinTicketAmount,
        MaxTicketAmount = e.MaxTicketAmount,
        Country = Item(e.CountryId),
        Currency = Item(e.CurrencyId),
        Settings = e.Settings,
        CreatedAt = e.CreatedAt
    };

    public DistributorDto ToDistributor(Entity e) => new()
    {
        Id = e.Id,
        DisplayName = e.DisplayName,
        PhoneNumber = e.PhoneNumber,
        Description = e.Description,
        Email = e.Email,
        Code = e.Code,
        State = e.State,
        CurrentCredit = e.Credit,
        MinTicketAmount = e.MinTicketAmount,
        MaxTicketAmount = e.MaxTicketAmount,
        Platform = e.ParentId is { } parent ? ToPlatform(Entity(parent)) : null,
        Settings = e.Settings,
        CreatedAt = e.CreatedAt
    };

    public PlayerSellerDto ToPlayerSeller(Entity e) => new()
    {
        Id = e.Id,
        DisplayName = e.DisplayName,
        PhoneNumber = e.PhoneNumber,
        Code = e.Code,
        State = e.State,
        CurrentCredit = e.Credit,
        Distributor = e.ParentId is { } parent ? ToEntityDto(Entity(parent)) : null,
        CreatedAt = e.CreatedAt
    };

    public static void Update(Entity e, BaseUpdateEntityModel model, decimal min, decimal max)
    {
        e.DisplayName = model.DisplayName;
        e.PhoneNumber = model.PhoneNumber;
        e.Description = model.Description;
        e.Email = model.Email;
        e.MinTicketAmount = min;
        e.MaxTicketAmount = max;
    }

    #endregion

    #region credit

    /// <summary>
    /// Moves credit from one entity to another, each side's movement recorded.
    /// </summary>
    public void Move(Entity from, Entity to, decimal amount, string purpose)
    {
        if (amount <= 0) throw new ApiError("Montant invalide");
        if (from != null && from.Credit < amount) throw new ApiError($"Credit insuffisant: {from.DisplayName} a {from.Credit}");
        if (from != null) Record(from, -amount, purpose);
        if (to != null) Record(to, amount, purpose);
    }

    void Record(Entity entity, decimal amount, string purpose)
    {
        var item = new TransactionItemDto { Amount = amount, BalanceBefore = entity.Credit, BalanceAfter = entity.Credit + amount, Purpose = purpose, TransactionDate = DateTime.UtcNow };
        entity.Credit += amount;
        Movements.Add((entity.Id, item));
    }

    public CreditTransferDto Transfer(User caller, CreateTransferModel model)
    {
        if (model.SourceId != caller.ParentId) throw new ApiError("Source non autorisee");
        var source = Entity(model.SourceId);
        var target = Entity(model.TargetId);
        Move(source, target, model.Amount, $"Transfert {source.DisplayName} -> {target.DisplayName}");
        return new CreditTransferDto { Id = Guid.NewGuid(), Amount = model.Amount, State = TransferState.Completed };
    }

    public PlayerCreditRequestDto CreateRequest(User caller, CreateCreditRequestModel model)
    {
        var player = Entity(caller.ParentId);
        if (player.Type != EntitySubjectType.Player) throw new ApiError("Seul un joueur peut faire une requete");
        if (model.PhoneNumber != player.PhoneNumber && model.PhoneNumber != caller.PhoneNumber) throw new ApiError("Le numero n'est pas celui du joueur");
        if (model.Amount <= 0) throw new ApiError("Montant invalide");
        var request = new CreditRequest
        {
            PlayerId = player.Id,
            Dto = new PlayerCreditRequestDto { Id = Guid.NewGuid(), PhoneNumber = model.PhoneNumber, Amount = model.Amount, IsDebit = model.IsDebit, State = CreditState.Created }
        };
        Requests.Add(request);
        return request.Dto;
    }

    public CreditRequest Request(Guid id) => Requests.FirstOrDefault(x => x.Dto.Id == id) ?? throw new ApiError("Requete introuvable");

    public PlayerCreditRequestDto ActivateRequest(User caller, Guid id)
    {
        var request = Request(id);
        if (request.PlayerId != caller.ParentId) throw new ApiError("Requete d'un autre joueur");
        if (request.Dto.State != CreditState.Created) throw new ApiError("La requete n'est pas a l'etat Created");
        request.Dto.State = CreditState.Active;
        request.Dto.ActivatedOn = DateTime.UtcNow;
        return request.Dto;
    }

    public PlayerCreditRequestDto SearchRequest(CreateCreditRequestModel model) =>
        Requests.FirstOrDefault(x => x.Dto.State == CreditState.Active && x.Dto.PhoneNumber == model.PhoneNumber && x.Dto.Amount == model.Amount && x.Dto.IsDebit == model.IsDebit)?.Dto
        ?? throw new ApiError("Aucune requete active ne correspond");

    /// <summary>
    /// A seller completes an active request with the player's code: a deposit moves the amount
    /// from the seller to the player, a withdrawal the other way.
    /// </summary>
    public ExecuteCreditRequestDto ExecuteRequest(User caller, Guid id, string code)
    {
        var seller = Entity(caller.ParentId);
        if (seller.Type != EntitySubjectType.Seller) throw new ApiError("Seul un vendeur peut valider");
        var request = Request(id);
        if (request.Dto.State != CreditState.Active) throw new ApiError("La requete n'est pas active");
        var player = Entity(request.PlayerId);
        if (code != player.Code) throw new ApiError("Code du joueur incorrect");
        if (request.Dto.IsDebit) Move(player, seller, request.Dto.Amount, "Retrait");
        else Move(seller, player, request.Dto.Amount, "Depot");
        request.Dto.State = CreditState.Completed;
        request.Dto.PaidOn = request.Dto.CompletedOn = DateTime.UtcNow;
        request.HandledBy = seller.Id;
        return new ExecuteCreditRequestDto { Id = id, State = CreditState.Completed };
    }

    public PlayerCreditRequestDto CancelRequest(User caller, Guid id)
    {
        var request = Request(id);
        if (request.Dto.State is CreditState.Completed or CreditState.Canceled) throw new ApiError("La requete est deja close");
        request.Dto.State = CreditState.Canceled;
        request.HandledBy = caller.ParentId;
        return request.Dto;
    }

    #endregion

    #region orders

    public TicketOrderDto Order(Guid id) => Orders.FirstOrDefault(x => x.Id == id) ?? throw new ApiError("Commande introuvable");

    static void CheckState(TicketOrderDto order, params OrderState[] states)
    {
        if (!states.Contains(order.State)) throw new ApiError($"La commande est a l'etat {order.State}");
    }

    public TicketOrderDto CreateOrder(CreateTicketOrderModel model)
    {
        if (model.Quantity <= 0 || model.Amount <= 0) throw new ApiError("Quantite et montant doivent etre positifs");
        Entity(model.SubjectId);
        var order = new TicketOrderDto
        {
            Id = Guid.NewGuid(),
            SerialNumber = $"CMD-{Orders.Count + 1:0000}",
            SubjectId = model.SubjectId,
            SubjectType = model.SubjectType,
            Quantity = model.Quantity,
            Amount = model.Amount,
            State = OrderState.Created,
            CreatedAt = DateTime.UtcNow
        };
        Orders.Add(order);
        return order;
    }

    public TicketOrderDto Generate(Guid id)
    {
        var order = Order(id);
        CheckState(order, OrderState.Created);
        for (var i = 1; i <= order.Quantity; i++)
        {
            Tickets.Add(new TicketDto
            {
                Id = Guid.NewGuid(),
                OrderId = order.Id,
                Code = Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(4)),
                SerialNumber = $"{order.SerialNumber}-{i:0000}",
                Amount = order.Amount,
                State = TicketState.Created,
                Status = TicketStatus.Pending
            });
        }
        order.State = OrderState.Generated;
        return order;
    }

    /// <summary>
    /// Gives Count random tickets each custom winning's Prize, and Count more each multiplier
    /// row's Prize times the ticket amount; the rest win nothing. The report sums it up.
    /// </summary>
    public TicketOrderDto Compute(Guid id, FabricSetting setting)
    {
        var order = Order(id);
        CheckState(order, OrderState.Generated);
        var prizes = (setting.CustomWinnings ?? []).SelectMany(w => Enumerable.Repeat(w.Prize, w.Count))
            .Concat((setting.WinningByMultiplicator ?? []).SelectMany(w => Enumerable.Repeat(w.Prize * order.Amount, w.Count)))
            .ToList();
        if (prizes.Any(p => p <= 0)) throw new ApiError("Chaque gain doit etre positif");
        var tickets = Tickets.Where(t => t.OrderId == id).OrderBy(_ => Random.Shared.Next()).ToList();
        if (prizes.Count > tickets.Count) throw new ApiError($"{prizes.Count} gagnants pour {tickets.Count} tickets");
        for (var i = 0; i < tickets.Count; i++)
        {
            tickets[i].Prize = i < prizes.Count ? prizes[i] : 0;
            tickets[i].State = TicketState.Computed;
        }
        var turnover = order.Quantity * order.Amount;
        var winAmount = prizes.Sum();
        order.Report = new OrderedTicketsReport
        {
            Quantity = order.Quantity,
            TotalWinningTicketCount = prizes.Count,
            Turnover = turnover,
            WinAmount = winAmount,
            Profit = turnover - winAmount,
            SharingPercentage = setting.WiningSharePercentage,
            UnitPrice = order.Amount,
            CurrentGgr = turnover - winAmount - setting.OtherCharges,
            WinDetails = prizes.GroupBy(p => p).ToDictionary(g => g.Key, g => g.Count()),
            Algorithm = setting.Algorithm
        };
        order.State = OrderState.Completed;
        return order;
    }

    public TicketOrderDto Pay(Guid id)
    {
        var order = Order(id);
        CheckState(order, OrderState.Completed);
        Move(Entity(order.SubjectId), null, order.Quantity * order.Amount, $"Paiement commande {order.SerialNumber}");
        order.State = OrderState.Paid;
        return order;
    }

    public bool Pack(Guid id)
    {
        var order = Order(id);
        CheckState(order, OrderState.Paid);
        foreach (var ticket in Tickets.Where(t => t.OrderId == id)) ticket.State = TicketState.Active;
        order.State = OrderState.Packed;
        return true;
    }

    public TicketOrderDto Cancel(Guid id)
    {
        var order = Order(id);
        CheckState(order, OrderState.Created, OrderState.Generated, OrderState.Completed);
        Tickets.RemoveAll(t => t.OrderId == id);
        order.State = OrderState.Canceled;
        return order;
    }

    #endregion

    #region sales

    public Sale SaleOf(User caller, Guid saleId) =>
        Sales.FirstOrDefault(x => x.Dto.Id == saleId && x.BuyerId == caller.ParentId) ?? throw new ApiError("Vente introuvable");

    /// <summary>
    /// The caller's entity buys an active ticket; the price goes to the order's subject.
    /// </summary>
    public SoldTicketDto Buy(User caller, Guid ticketId)
    {
        var ticket = Tickets.FirstOrDefault(t => t.Id == ticketId && t.State == TicketState.Active) ?? throw new ApiError("Ticket indisponible");
        var buyer = Entity(caller.ParentId);
        Move(buyer, Entity(Order(ticket.OrderId).SubjectId), ticket.Amount, $"Achat ticket {ticket.SerialNumber}");
        ticket.State = TicketState.Sold;
        var sale = new Sale { BuyerId = buyer.Id, Dto = new SoldTicketDto { Id = Guid.NewGuid(), Ticket = ticket, SaleOn = DateTime.UtcNow } };
        Sales.Add(sale);
        return sale.Dto;
    }

    public SoldTicketDto Scratch(User caller, Guid saleId)
    {
        var sale = SaleOf(caller, saleId).Dto;
        var ticket = sale.Ticket;
        if (ticket.State != TicketState.Sold) throw new ApiError("Ticket deja gratte");
        ticket.State = TicketState.Scratched;
        ticket.Status = ticket.Prize > 0 ? TicketStatus.Won : TicketStatus.Lost;
        return sale;
    }

    /// <summary>
    /// A seller is paid the prize of its won ticket.
    /// </summary>
    public SoldTicketDto PayTicket(User caller, Guid saleId)
    {
        var sale = SaleOf(caller, saleId);
        var seller = Entity(caller.ParentId);
        if (seller.Type != EntitySubjectType.Seller) throw new ApiError("Seul un vendeur peut payer un ticket");
        if (sale.Dto.Ticket.Status != TicketStatus.Won) throw new ApiError("Ce ticket n'est pas gagnant");
        Move(null, seller, sale.Dto.Ticket.Prize, $"Gain ticket {sale.Dto.Ticket.SerialNumber}");
        sale.Dto.Ticket.Status = TicketStatus.Paid;
        return sale.Dto;
    }

    public InterimReportDto Preview(User caller)
    {
        var entity = Entity(caller.ParentId);
        var since = entity.LastReportOn ?? entity.CreatedAt;
        var sales = Sales.Where(s => s.BuyerId == entity.Id && s.Dto.SaleOn > since).ToList();
        return new InterimReportDto
        {
            TicketCount = sales.Count,
            Balance = sales.Sum(s => s.Dto.Ticket.Amount),
            StartedDate = since,
            Description = $"{entity.DisplayName}: {sales.Count} ticket(s) depuis le {since:yyyy-MM-dd HH:mm}"
        };
    }

    public InterimReportDto SaveReport(User caller)
    {
        var report = Preview(caller);
        var entity = Entity(caller.ParentId);
        Reports.Add((entity.Id, report));
        entity.LastReportOn = DateTime.UtcNow;
        return report;
    }

    #endregion
}
