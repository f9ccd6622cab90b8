/*
 * Exposes an async command that takes a ProjectTask to navigate to, plus a read-only busy flag.
 */
using CommunityToolkit.Mvvm.Input;
using WELNOVEX.Models;

namespace WELNOVEX.PageModels;

public interface IProjectTaskPageModel
{
    IAsyncRelayCommand<ProjectTask> NavigateToTaskCommand { get; }
    bool IsBusy { get; }
}
