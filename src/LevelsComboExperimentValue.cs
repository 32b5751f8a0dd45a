/// <summary>
/// Stored as int, with 0 (NotSet) as the fresh-install value; members must stay 0..n-1
/// (ComboLevelsExperiment.GetParsedEnumOrDefault).
/// </summary>
public enum LevelsComboExperimentValue
{
    NotSet,
    NumberOfLevelsInBundle_45,
    NumberOfLevelsInBundle_36,
    NumberOfLevelsInBundle_27,
    LessFreeContent,
    NotApplicable
}
