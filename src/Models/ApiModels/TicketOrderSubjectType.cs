/*
 * Limits a ticket order subject to Platform or Distributor, with Platform as the default.
 */
namespace WELNOVEX.Models.ApiModels;

public enum TicketOrderSubjectType
{
    Platform,
    Distributor
}
