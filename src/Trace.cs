/// <summary>
/// The trail drawn between two fields of the player's path (TraceGenerator), kept by the field it
/// starts from.
/// </summary>
public class Trace : PoolingObject<Trace>
{
    public void Erase(bool useAnimation)
    {
        throw new System.NotImplementedException();
    }
}
