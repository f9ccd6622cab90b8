/*
 * Tells system platforms from provider platforms; an unset value is System.
 */
namespace WELNOVEX.Models.ApiModels;

public enum PlatformKind
{
    System,
    Provider
}
