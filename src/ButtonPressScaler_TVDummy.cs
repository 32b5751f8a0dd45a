/// <summary>
/// Press scaler whose methods all do nothing, so the scale never changes.
/// </summary>
public class ButtonPressScaler_TVDummy : ButtonPressScaler
{
	public override void Init()
	{
	}

	public override void Press()
	{
	}

	public override void Release()
	{
	}

	protected override void Update()
	{
	}
}
