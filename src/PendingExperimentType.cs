/// <summary>
/// Three pending experiment kinds; underlying values run 0 to 2.
/// </summary>
public enum PendingExperimentType
{
    ComboExperiment,
    DifficultyExperiment,
    PendingFuelExperiment
}
