using WELNOVEX.Models.ApiModels.Models;

namespace WELNOVEX.Models.ApiModels.Dto;

public class TicketOrderDto
{
    public Guid Id { get; set; }
    public string SerialNumber { get; set; }
    public Guid SubjectId { get; set; }
    public TicketOrderSubjectType SubjectType { get; set; }
    public int Quantity { get; set; }
    public decimal Amount { get; set; }
    public OrderState State { get; set; }
    public OrderedTicketsReport Report { get; set; }
    public DateTime CreatedAt { get; set; }
}

public class TicketDto
{
    public Guid Id { get; set; }
    public Guid OrderId { get; set; }
    public string Code { get; set; }
    public string SerialNumber { get; set; }
    public decimal Amount { get; set; }
    public decimal Prize { get; set; }
    public TicketState State { get; set; }
    public TicketStatus Status { get; set; }
}

/// <summary>
/// A sale: Id is the sale's own id, Ticket the ticket sold.
/// </summary>
public class SoldTicketDto
{
    public Guid Id { get; set; }
    public TicketDto Ticket { get; set; }
    public DateTime SaleOn { get; set; }
}

/// <summary>
/// Sales of a seller since its last saved report.
/// </summary>
public class InterimReportDto
{
    public int TicketCount { get; set; }
    public decimal Balance { get; set; }
    public DateTime StartedDate { get; set; }
    public string Description { get; set; }
}
