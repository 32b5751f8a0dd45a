/*
 * Wraps the I2 Localization manager in three jobs. It looks up translated strings by tag. It
 * switches the active language from an AvailableLanguages value. It maps the current language code
 * back to that enum.
 */
using I2.Loc;
using UnityEngine;

public static class LocHelper {
	public static string GetString (string tag) {
		return LocalizationManager.GetTranslation(tag);
	}

	/// <summary>
	/// Each case switches only if the named language exists in the localization data; an
	/// unavailable or unlisted value leaves the current language unchanged.
	/// </summary>
	public static void SetLanguage (AvailableLanguages lang) {
		switch (lang) {
		case AvailableLanguages.EnglishUS:
			if (LocalizationManager.HasLanguage("English [en-US]")) {
				LocalizationManager.SetLanguageAndCode("English", "en-US");
			}
						
			break;
		case AvailableLanguages.EnglishUK:
			if (LocalizationManager.HasLanguage("English [en-UK]")) {
				LocalizationManager.SetLanguageAndCode("English", "en-UK");
			}

			break;
		case AvailableLanguages.Japanese:
			if (LocalizationManager.HasLanguage("Japanese")) {
				LocalizationManager.SetLanguageAndCode("Japanese", "ja");
			}

			break;
		case AvailableLanguages.Korean:
			if (LocalizationManager.HasLanguage("Korean")) {
				LocalizationManager.SetLanguageAndCode("Korean", "ko");
			}

			break;
		case AvailableLanguages.Test:
			if (LocalizationManager.HasLanguage("TEST")) {
				// Unlike the other cases, only the language name is set here, not a code.
				LocalizationManager.CurrentLanguage = "TEST";
			}

			break;
		}
	}

	public static AvailableLanguages GetCurrentLanguage () {
		Debug.Log("Language: " + LocalizationManager.CurrentLanguage + " code: " + LocalizationManager.CurrentLanguageCode);

		switch (LocalizationManager.CurrentLanguageCode) {
		case "en-US":
			return AvailableLanguages.EnglishUS;
		case "en-UK":
			return AvailableLanguages.EnglishUK;
		case "ja":
			return AvailableLanguages.Japanese;
		case "ko":
			return AvailableLanguages.Korean;
		case "TEST":
			return AvailableLanguages.Test;
		// An unrecognized code is logged as an error and falls back to EnglishUS, so callers
		// always get a value.
		default:
			Debug.LogError("Language not available: " + LocalizationManager.CurrentLanguage + " code: " + LocalizationManager.CurrentLanguageCode);
			return AvailableLanguages.EnglishUS;
		}
	}
}
