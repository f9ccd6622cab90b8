/*
 * Lists order states; values follow declaration order, so Paid is 4 and Packed is 5.
 */
namespace WELNOVEX.Models.ApiModels;

public enum OrderState
{
    Created,
    Generated,
    Completed,
    Canceled,
    Paid,
    Packed
}
