/// <summary>
/// One weighted choice; weights are relative, not required to sum to 100.
/// </summary>
public class ObjectWithProbability<T>
{
    public T targetObject;
    public float probability;

    public ObjectWithProbability(T targetObject, float probability)
    {
        this.targetObject = targetObject;
        this.probability = probability;
    }
}
