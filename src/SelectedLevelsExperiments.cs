/// <summary>
/// Default of CommonVariables' stored levels variant. Standart is 0, the value that
/// PrefsDataFacade.GetLevelsExperimentVariant reads back as LevelsExperimentValue.NotSet, so a
/// fresh save draws a variant.
/// </summary>
public enum SelectedLevelsExperiments
{
	Standart
}
