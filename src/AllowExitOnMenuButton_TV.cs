/// <summary>
/// Whether the TV remote's Menu button may leave the app for the home screen.
/// </summary>
public class AllowExitOnMenuButton_TV
{
	public static void Enable()
	{
		UnityEngine.Apple.TV.Remote.allowExitToHome = true;
	}



	public static void Disable()
	{
		UnityEngine.Apple.TV.Remote.allowExitToHome = false;
	}
}
