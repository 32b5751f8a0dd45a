/// <summary>
/// A plain record of the stored fuel-experiment choice: whether it is on, the variant id, the
/// variant's JSON and the interstitials flag. IsEqual compares all four fields by value and throws
/// if either argument is null.
/// </summary>
public class FuelExperimentPrefsData
{
	public bool isOn;

	public string variantID;

	public string jsonData;

	public bool interstitialsOn;

	public FuelExperimentPrefsData(bool isOn, string variantID, string jsonData, bool interstitialsOn)
	{
		this.isOn = isOn;
		this.variantID = variantID;
		this.jsonData = jsonData;
		this.interstitialsOn = interstitialsOn;
	}

	public static bool IsEqual(FuelExperimentPrefsData a, FuelExperimentPrefsData b)
	{
		return a.isOn == b.isOn && a.variantID == b.variantID && a.jsonData == b.jsonData && a.interstitialsOn == b.interstitialsOn;
	}
}
