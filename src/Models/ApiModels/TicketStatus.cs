/*
 * Lists ticket outcomes; Won is the zero member, so an unset status reads as Won.
 */
namespace WELNOVEX.Models.ApiModels;

public enum TicketStatus
{
    Won,
    Lost,
    Paid,
    Pending,
}
