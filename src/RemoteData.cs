/// <summary>
/// Data read from a remote-config string; the subclass parses it and says whether it is valid.
/// </summary>
public abstract class RemoteData<T>
{
    public bool IsValid { get; protected set; }
    public T Data { get; protected set; }

    protected RemoteData(string stringData)
    {
        ParseRemoteData(stringData);
    }

    protected abstract void ParseRemoteData(string stringData);
}
