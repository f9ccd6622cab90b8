/*
 * Lists the states an entity can be in; Created is 0 and so the default.
 */
namespace WELNOVEX.Models.ApiModels;

public enum LormedorEntityState
{
    Created,
    Active,
    Locked,
    Deleted,
    Banned,
    Reviewed
}
