/*
 * Exposes a read-only flag that tells whether the view model is busy.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using WELNOVEX.Services;
using WELNOVEX.Services.WebApi;

namespace WELNOVEX.ViewModels;

public interface IBaseViewModel
{
    bool IsBusy { get; }
}
