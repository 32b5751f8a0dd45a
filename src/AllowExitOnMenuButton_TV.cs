/// <summary>
/// Both methods do nothing.
/// </summary>
public class AllowExitOnMenuButton_TV
{
	public static void Enable()
	{
	}



	public static void Disable()
	{
	}
}
