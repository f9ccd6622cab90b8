// Part of the stand-in for the phone: the platform's Preferences and SecureStorage, kept in files.
using System.Reflection;
using System.Text.Json;
using Microsoft.Maui.Storage;

namespace WELNOVEX.HeadlessHost;

/// <summary>
/// String values by key in a JSON file of the host's data folder.
/// </summary>
public class FileStore
{
    readonly string _path;
    readonly Dictionary<string, string> _values;

    public FileStore(string path)
    {
        _path = path;
        _values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new();
    }

    protected string Read(string key) => _values.TryGetValue(key, out var value) ? value : null;

    protected void Write(string key, string value)
    {
        if (value == null) _values.Remove(key); else _values[key] = value;
        Directory.CreateDirectory(Path.GetDirectoryName(_path));
        File.WriteAllText(_path, JsonSerializer.Serialize(_values));
    }

    protected bool Has(string key) => _values.ContainsKey(key);

    protected void RemoveEverything()
    {
        foreach (var key in _values.Keys.ToList()) Write(key, null);
    }

    /// <summary>
    /// Puts both stores in place of the platform's, in the given folder.
    /// </summary>
    public static void Install(string folder)
    {
        typeof(Preferences).GetField("defaultImplementation", BindingFlags.Static | BindingFlags.NonPublic)
            .SetValue(null, new FilePreferences(Path.Combine(folder, "preferences.json")));
        typeof(SecureStorage).GetMethod("SetDefault", BindingFlags.Static | BindingFlags.NonPublic)
            .Invoke(null, new object[] { new FileSecureStorage(Path.Combine(folder, "secure-storage.json")) });
    }
}

public sealed class FilePreferences : FileStore, IPreferences
{
    public FilePreferences(string path) : base(path) { }

    static string Key(string key, string sharedName) => (sharedName ?? "") + "/" + key;

    public bool ContainsKey(string key, string sharedName = null) => Has(Key(key, sharedName));

    public void Remove(string key, string sharedName = null) => Write(Key(key, sharedName), null);

    /// <summary>
    /// Every key in the file is removed, whatever sharedName is given, unlike MAUI Preferences,
    /// where Clear with a shared name empties only that named container.
    /// </summary>
    public void Clear(string sharedName = null) => RemoveEverything();

    public void Set<T>(string key, T value, string sharedName = null) =>
        Write(Key(key, sharedName), Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));

    public T Get<T>(string key, T defaultValue, string sharedName = null)
    {
        var value = Read(Key(key, sharedName));
        return value == null ? defaultValue : (T)Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
    }
}

public sealed class FileSecureStorage : FileStore, ISecureStorage
{
    public FileSecureStorage(string path) : base(path) { }

    public Task<string> GetAsync(string key) => Task.FromResult(Read(key));

    public Task SetAsync(string key, string value)
    {
        Write(key, value);
        return Task.CompletedTask;
    }

    public bool Remove(string key)
    {
        var had = Has(key);
        Write(key, null);
        return had;
    }

    public void RemoveAll() => RemoveEverything();
}
