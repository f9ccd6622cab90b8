/*
 * Lists transfer states: Created is 0 and the default, Canceled is 1 and Completed is 2.
 */
namespace WELNOVEX.Models.ApiModels;

public enum TransferState
{
    Created,
    Canceled,
    Completed,
}
