/*
 * Names transfer subject kinds; it matches EntitySubjectType for values 0 to 3, but value 4 is
 * Ticket here where it is User there.
 */
namespace WELNOVEX.Models.ApiModels;

public enum TransferSubjectType
{
    Platform,
    Distributor,
    Seller,
    Player,
    Ticket
}
