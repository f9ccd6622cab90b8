namespace WELNOVEX.Utilities;

/// <summary>
/// The app's service provider, for classes that XAML creates without arguments.
/// </summary>
public static class ServiceHelper
{
    public static IServiceProvider Services { get; set; }

    public static T GetService<T>() => Services.GetService<T>();
}
