using CommunityToolkit.Mvvm.ComponentModel;
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;

namespace WELNOVEX.ViewModels;

/// <summary>
/// Base of every view model: change notification and the busy flag the pages bind.
/// </summary>
public class BaseViewModel : ObservableObject, IBaseViewModel
{
    bool _isBusy;
    public bool IsBusy
    {
        get { return _isBusy; }
        set { _isBusy = value; OnPropertyChanged(nameof(IsBusy)); }
    }

    /// <summary>
    /// Alerts the outcome of a reply: the title and Success, or Error and the API's message.
    /// </summary>
    protected static async Task<bool> ShowResultAsync(ApiResponse response, string titleKey)
    {
        if (response.Success)
        {
            await AlertService.DisplayAlertAsync(Translation.Translate(titleKey), Translation.Translate("Success"));
        }
        else
        {
            await ShowErrorAsync(response);
        }
        return response.Success;
    }

    protected static Task ShowErrorAsync(ApiResponse response) =>
        AlertService.DisplayAlertAsync(Translation.Translate("Error"), response.Error ?? "");

    /// <summary>
    /// The account's own entity when it is of one of the types, then the entities of those types
    /// below it; read from RuntimeStorage when the account page has loaded them.
    /// </summary>
    protected static async Task<(CurrentUserDto Details, List<EntityDtoExtension> Entities)> LoadAccountEntitiesAsync(IAccountsService accountsService, params SubjectTypes[] types)
    {
        var details = RuntimeStorage.Instance().MyParentEntityDetails ?? (await accountsService.GetParentEntityAsync()).Body;
        var entities = RuntimeStorage.Instance().MyEntities ?? (await accountsService.GetMyEntitiesAsync()).Body ?? Array.Empty<EntityDtoExtension>();
        var found = new List<EntityDtoExtension>();
        if (details?.ParentEntity is { } own && types.Contains(own.SubjectType))
        {
            found.Add(new EntityDtoExtension { Id = own.Id, DisplayName = own.DisplayName, SubjectType = own.SubjectType });
        }
        found.AddRange(entities.Where(x => types.Contains(x.SubjectType)));
        return (details, found);
    }
}
