/// <summary>
/// Stored as int, with 0 (NotSet) as the fresh-install value; members must stay 0..n-1
/// (LevelsExperiments.GetParsedEnumOrDefault).
/// </summary>
public enum LevelsExperimentValue
{
    NotSet,
    Easy,
    Medium,
    Hard,
    Expert1,
    Expert2,
    Auto
}
