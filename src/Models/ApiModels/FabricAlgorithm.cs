/*
 * Lists the algorithm choices; an unset value is Default, the zero member.
 */
namespace WELNOVEX.Models.ApiModels;

public enum FabricAlgorithm
{
    Default,
    BounceEnd,
    BounceStart,
    Everest,
    Random,
    Constant,
    ConstantHighLow,
    LowToHigh,
    HighToLow
}
