/*
 * Loads a preview of the seller's current sales into a private report and exposes its figures as
 * read-only properties; creating a report reloads the preview when the result check passes, so the
 * figures reflect the server after saving.
 */
using WELNOVEX.Models.ApiModels.Dto;
using WELNOVEX.Services.WebApi;
using WELNOVEX.Utilities;

namespace WELNOVEX.ViewModels;

/// <summary>
/// A seller's sales since its last saved report.
/// </summary>
public class PreviewReportViewModel : BaseViewModel
{
    InterimReportDto _report;

    /// <summary>
    /// Before any preview has loaded these give 0, DateTime's default and null instead of throwing.
    /// </summary>
    public int TicketCount => _report?.TicketCount ?? 0;
    public decimal Balance => _report?.Balance ?? 0;
    public DateTime StartedDate => _report?.StartedDate ?? default;
    public string Description => _report?.Description;

    public Command GetPreviewCommand { get; set; }
    public Command CreateReportCommand { get; set; }

    readonly ISalesService _salesService;

    public PreviewReportViewModel(ISalesService salesService)
    {
        _salesService = salesService;
        GetPreviewCommand = new Command(async () => await GetPreviewAsync());
        CreateReportCommand = new Command(async () => await CreateReportAsync());
    }

    void SetReport(InterimReportDto report)
    {
        _report = report;
        // The four properties have no setters and read _report, so each change must be announced
        // by hand for bindings to refresh.
        foreach (var name in new[] { nameof(TicketCount), nameof(Balance), nameof(StartedDate), nameof(Description) })
        {
            OnPropertyChanged(name);
        }
    }

    public async Task GetPreviewAsync()
    {
        IsBusy = true;
        try
        {
            var response = await _salesService.GetPreviewReportAsync();
            // A success with no body is treated as an error, and the previously shown report
            // stays.
            if (response.Success && response.Body != null)
            {
                SetReport(response.Body);
            }
            else
            {
                await ShowErrorAsync(response);
            }
        }
        finally { IsBusy = false; }
    }

    public async Task CreateReportAsync()
    {
        if (await ShowResultAsync(await _salesService.CreateReportAsync(), "Report"))
        {
            await GetPreviewAsync();
        }
    }
}
