using CommunityToolkit.Mvvm.ComponentModel;
using WELNOVEX.Models.ApiModels.Dto;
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
}
