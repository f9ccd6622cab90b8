/*
 * Value-equal record carrying only display name and phone number, unlike the creation record.
 */
namespace WELNOVEX.Models.ApiModels.Models;

public record EditEntityModel(string DisplayName, string PhoneNumber);
