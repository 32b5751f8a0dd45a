/// <summary>
/// Switches an object's input on and off through two calls that take no parameters.
/// </summary>
public interface InputEnableChangeable
{
    void EnableInput();
    void DisableInput();
}
