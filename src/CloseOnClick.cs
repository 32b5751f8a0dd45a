using UnityEngine;

// For simple behaviors on UI elements, such as closing popups via buttons

public class CloseOnClick : MonoBehaviour {
    /// <summary>
    /// Public and parameterless so a Button's OnClick can target it.
    /// </summary>
    public void Close() {
        // Hides children too.
        gameObject.SetActive(false);
    }
}
