/// <summary>
/// Contract for objects that can be switched on and off.
/// </summary>
public interface ActivationControl
{
	void Activate();
	void Deactivate();
}
