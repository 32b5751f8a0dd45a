/// <summary>
/// On Start, raises the static OnEnter hook with itself cast to its concrete type, so the listener
/// can call that type's Init. Each closed generic type has its own OnEnter.
/// </summary>
public abstract class GenericSceneInitializer<InitializerType, DirectorInterface, ManagerType> : UnityEngine.MonoBehaviour
    where InitializerType : GenericSceneInitializer<InitializerType, DirectorInterface, ManagerType> 
{
    [UnityEngine.SerializeField] protected ManagerType manager;

    private void Start() {
        OnEnter((InitializerType)this);
    }

    public static System.Action<InitializerType> OnEnter = a => {};
}
