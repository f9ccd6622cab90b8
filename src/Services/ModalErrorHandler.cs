/*
 * Shows a handled exception's message in a modal alert on the current shell. HandleError returns
 * at once and hands the alert task to TaskUtilities.FireAndForgetSafeAsync without awaiting it. A
 * one-slot semaphore makes a second alert wait until the first is dismissed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using WELNOVEX.Utilities;
using Microsoft.Maui.Controls;

namespace WELNOVEX.Services;

public class ModalErrorHandler : IErrorHandler
{
    private SemaphoreSlim _semaphore = new(1, 1);

    public void HandleError(Exception ex)
    {
        TaskUtilities.FireAndForgetSafeAsync(DisplayAlert(ex));
    }

    private async Task DisplayAlert(Exception ex)
    {
        try
        {
            await _semaphore.WaitAsync();
            // With no current shell, nothing is shown and the slot is still released by the
            // finally block.
            if (Shell.Current is { } shell)
            {
                await shell.DisplayAlert("Error", ex.Message, "OK");
            }
        }
        finally
        {
            _semaphore.Release();
        }
    }
}
