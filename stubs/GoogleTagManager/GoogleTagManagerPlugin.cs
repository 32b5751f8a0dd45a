// Stand-in for the Google Tag Manager remote-config plugin (GoogleTagManagerPlugin): not its code; values come from the JSON settings file the host names.
using System.IO;
using System.Text.Json;

public class GoogleTagManagerPlugin : Singleton<GoogleTagManagerPlugin>
{
    // Host side (not the plugin's API): a JSON object file of key -> value, read on every call; no file or no key gives "", 0 or false.
    public static string SettingsPath;

    // The second argument of the getters is not a default value and is ignored.
    public string GetString(string key, bool b)
    {
        JsonElement? v = Find(key);
        if (v == null)
        {
            return string.Empty;
        }
        return v.Value.ValueKind == JsonValueKind.String ? v.Value.GetString() : v.Value.GetRawText();
    }

    public int GetInt(string key, bool b)
    {
        JsonElement? v = Find(key);
        int i;
        if (v != null && v.Value.ValueKind == JsonValueKind.Number && v.Value.TryGetInt32(out i))
        {
            return i;
        }
        return int.TryParse(GetString(key, b), out i) ? i : 0;
    }

    public bool GetBool(string key, bool b)
    {
        bool result;
        return bool.TryParse(GetString(key, b), out result) && result;
    }

    private static JsonElement? Find(string key)
    {
        if (SettingsPath == null || !File.Exists(SettingsPath))
        {
            return null;
        }
        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(SettingsPath)))
        {
            JsonElement v;
            return doc.RootElement.TryGetProperty(key, out v) ? v.Clone() : (JsonElement?)null;
        }
    }
}
