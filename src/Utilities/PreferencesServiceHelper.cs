/*
 * Saves a PreferenceData object as JSON under one fixed preferences key and reads it back. Both
 * methods use the same key and System.Text.Json, so what one writes the other can parse.
 */
using System;
using System.Text.Json;
using WELNOVEX.Models;
using Microsoft.Maui.Storage;

namespace WELNOVEX.Utilities;

public static class PreferencesServiceHelper
{
    public static PreferenceData GetPreferenceData()
    {
        string dataJson = Preferences.Default.Get<string>("PreferencesData", "");

        if (!string.IsNullOrEmpty(dataJson))
        {
            // Missing data gives the empty default and returns null, but stored JSON "null" throws
            // instead.
            return JsonSerializer.Deserialize<PreferenceData>(dataJson) ?? throw new NullReferenceException("PreferenceData is null");
        }

        return null;
    }

    public static void SavePreferenceData(PreferenceData data)
    {
        string dataJson = JsonSerializer.Serialize(data);
        Preferences.Default.Set<string>("PreferencesData", dataJson);
    }
}
