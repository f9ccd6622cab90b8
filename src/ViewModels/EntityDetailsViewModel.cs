/*
 * Subclasses only say how to read and save TDetails, while loading, alerting and the Update flow
 * stay here.
 */
using WELNOVEX.Models.ApiModels.Dto;

namespace WELNOVEX.ViewModels;

/// <summary>
/// Details of an entity opened from the account page, loaded when the page appears and saved by
/// Update.
/// </summary>
public abstract class EntityDetailsViewModel<TDetails> : BaseViewModel
{
    public EntityDto CurrentEntity { get; set; }

    TDetails _details;
    public TDetails Details
    {
        get { return _details; }
        set { _details = value; OnPropertyChanged(nameof(Details)); }
    }

    public Command LoadDetailsCommand { get; set; }
    public Command UpdateCommand { get; set; }

    protected EntityDetailsViewModel()
    {
        LoadDetailsCommand = new Command(async () => await LoadDetailsAsync());
        UpdateCommand = new Command(async () => await UpdateAsync());
    }

    protected abstract Task<ApiResponse<TDetails>> GetDetailsAsync(EntityDto entity);

    protected abstract Task<ApiResponse> SaveDetailsAsync(TDetails details);

    public async Task LoadDetailsAsync()
    {
        // CurrentEntity must be set before this runs, because GetDetailsAsync receives it.
        var response = await GetDetailsAsync(CurrentEntity);
        if (response.Success && response.Body != null)
        {
            Details = response.Body;
        }
        else
        {
            // On failure Details keeps its previous value.
            await ShowErrorAsync(response);
        }
    }

    public async Task UpdateAsync()
    {
        // Sends Details as currently bound, edits included; the success title key is "Update".
        await ShowResultAsync(await SaveDetailsAsync(Details), "Update");
    }
}
