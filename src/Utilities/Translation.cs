namespace WELNOVEX.Utilities;

public static class Translation
{
    /// <summary>
    /// The string of that key in the app's resources, or the key itself when it has none.
    /// </summary>
    public static string Translate(string key) =>
        Application.Current?.Resources.TryGetValue(key, out var value) == true && value is string text ? text : key;
}
