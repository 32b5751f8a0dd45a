using UnityEngine;

#region Class Singleton

/// <summary>
/// Be aware this will not prevent a non singleton constructor
/// such as `T myT = new T();`
/// To prevent that, add `protected T () {}` to your singleton class.
/// </summary>
public abstract class Singleton<T> : MonoBehaviour
	where T : MonoBehaviour {
	private static T _instance;

	protected Singleton () {
	}

	public static T Instance {
		get {
			return _instance;
		}
	}

	/// <summary>
	/// The first instance wins; later copies destroy their whole GameObject, not just the
	/// component.
	/// </summary>
	public void Awake () {
		if (_instance != null) {
			Destroy(gameObject);
			return;
		}

		if (!(this is T)) {
			Debug.LogError("Error type");
		}

		// Instance stays null until this Awake runs, so reading it earlier returns null.
		_instance = gameObject.GetComponent<T>();

		// Subclasses must set themselves up in Awakened, since Awake is public and not virtual.
		Awakened();
	}

	protected virtual void Awakened () { }
}
#endregion
