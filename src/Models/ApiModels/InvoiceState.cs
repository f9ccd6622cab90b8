/*
 * Lists invoice states; Created is the zero member and so the default.
 */
namespace WELNOVEX.Models.ApiModels;

public enum InvoiceState
{
    Created,
    Paid,
    Canceled,
}
