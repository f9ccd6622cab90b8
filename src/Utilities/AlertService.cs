namespace WELNOVEX.Utilities;

/// <summary>
/// Alerts and navigation through the app's window, for view models that hold no page.
/// </summary>
public static class AlertService
{
    private static Page MainPage => Application.Current.Windows[0].Page;

    private static INavigation Navigation => MainPage.Navigation;

    public static Task DisplayAlertAsync(string title, string message) =>
        MainPage.DisplayAlertAsync(title, message, "OK");

    public static Task PushAsync(Page page) => Navigation.PushAsync(page);

    public static Task PopAsync() => Navigation.PopAsync();

    public static Task PushModalAsync(Page page) => Navigation.PushModalAsync(page);

    public static Task PopModalAsync() => Navigation.PopModalAsync();

    /// <summary>
    /// Replaces the window's page, as sign-in does with the shell.
    /// </summary>
    public static void SetMainPage(Page page) => Application.Current.Windows[0].Page = page;
}
