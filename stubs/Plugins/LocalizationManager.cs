// Stand-in for the I2 Localization plugin (I2.Loc.LocalizationManager): not its code; languages and terms come from Resources/I2Languages.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace I2.Loc
{
    public delegate void OnLocalizeCallback();

    public static class LocalizationManager
    {
        private const string PrefsKey = "I2 Language";

        public static OnLocalizeCallback OnLocalizeEvent;

        private static List<string> names;
        private static List<string> codes;
        private static Dictionary<string, string[]> terms;
        private static string language;
        private static string code;

        public static string CurrentLanguage
        {
            get
            {
                Load();
                return language;
            }
            set
            {
                int i = IndexOf(value);
                if (i >= 0)
                {
                    SetLanguageAndCode(value, codes[i]);
                }
            }
        }

        public static string CurrentLanguageCode
        {
            get
            {
                Load();
                return code;
            }
        }

        public static bool HasLanguage(string lang)
        {
            Load();
            return IndexOf(lang) >= 0;
        }

        public static void SetLanguageAndCode(string lang, string langCode)
        {
            Load();
            if (lang == language && langCode == code)
            {
                return;
            }
            language = lang;
            code = langCode;
            PlayerPrefs.SetString(PrefsKey, code);
            if (OnLocalizeEvent != null)
            {
                OnLocalizeEvent();
            }
        }

        public static string GetTranslation(string term)
        {
            Load();
            string[] texts;
            if (term == null || !terms.TryGetValue(term, out texts))
            {
                return null;
            }
            int i = codes.IndexOf(code);
            if (i < 0)
            {
                i = Math.Max(0, IndexOf(language));
            }
            return i < texts.Length ? texts[i] : texts[0];
        }

        // A name matches a language entry as written ("English [en-US]") or without its bracketed code ("English").
        private static int IndexOf(string lang)
        {
            int i = names.IndexOf(lang);
            return i >= 0 ? i : names.FindIndex(n => n.StartsWith(lang + " [", StringComparison.Ordinal));
        }

        private static void Load()
        {
            if (terms != null)
            {
                return;
            }
            names = new List<string>();
            codes = new List<string>();
            terms = new Dictionary<string, string[]>();
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.json");
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonElement l in doc.RootElement.GetProperty("languages").EnumerateArray())
                {
                    names.Add(l.GetProperty("name").GetString());
                    codes.Add(l.GetProperty("code").GetString());
                }
                foreach (JsonProperty t in doc.RootElement.GetProperty("terms").EnumerateObject())
                {
                    List<string> texts = new List<string>();
                    foreach (JsonElement s in t.Value.EnumerateArray())
                    {
                        texts.Add(s.GetString());
                    }
                    terms[t.Name] = texts.ToArray();
                }
            }
            int saved = codes.IndexOf(PlayerPrefs.GetString(PrefsKey, string.Empty));
            int start = saved >= 0 ? saved : 0;
            language = names[start];
            code = codes[start];
        }

        internal static void Reset()
        {
            terms = null;
            OnLocalizeEvent = null;
        }
    }
}

namespace EngineStandIn
{
    // Host side of the localisation stand-in (not the plugin's API).
    public static class LocalizationHost
    {
        // Forgets the current language and the listeners; the data file and PlayerPrefs are read again on next use.
        public static void Reset()
        {
            I2.Loc.LocalizationManager.Reset();
        }
    }
}
