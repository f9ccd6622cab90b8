/*
 * Names the kinds of subject, with the same five members in the same order as EntitySubjectType,
 * so equal numeric values carry equal names.
 */
namespace WELNOVEX.Models.ApiModels.Dto
{
    public enum SubjectTypes
    {
        Platform,
        Distributor,
        Seller,
        Player,
        User
    }
}
