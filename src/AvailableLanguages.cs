/// <summary>
/// Supported languages, numbered from 0 in declared order, plus a Test entry.
/// </summary>
public enum AvailableLanguages
{
	EnglishUS = 0,
	EnglishUK,
	Japanese,
	Korean,
	Test
}
