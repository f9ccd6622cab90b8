/*
 * Lists ticket states in declaration order, from Created at 0 to Scratched at 4.
 */
namespace WELNOVEX.Models.ApiModels;

public enum TicketState
{
    Created,
    Computed,
    Active,
    Sold,
    Scratched,
}
