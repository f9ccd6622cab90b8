/*
 * Names the subject kinds used to look up balances and transactions; an unset value is Platform,
 * the zero member.
 */
namespace WELNOVEX.Models.ApiModels;

public enum EntitySubjectType
{
    Platform,
    Distributor,
    Seller,
    Player,
    User
}
