/*
 * Lists the states a credit can be in; an unset value is Created, the zero member.
 */
namespace WELNOVEX.Models.ApiModels;

public enum CreditState
{
    Created,
    Active,
    Canceled,
    Completed,
}
