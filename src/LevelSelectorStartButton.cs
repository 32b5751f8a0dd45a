using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level selector's play button: starts the last available level of the bundle.
/// </summary>
public class LevelSelectorStartButton : MonoBehaviour
{
    [SerializeField]
    private Button button;

    private LevelSelector levelSelector;

    public void Init(LevelSelector levelSelector)
    {
        this.levelSelector = levelSelector;
    }

    /// <summary>
    /// Shows the button for the bundle being opened.
    /// </summary>
    public void Setup(int bundlePackID, int bundleID)
    {
        gameObject.SetActive(true);
    }

    public void Enable()
    {
        button.interactable = true;
    }

    public void Disable()
    {
        button.interactable = false;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The button's onClick target (set in the scene).
    /// </summary>
    public void OnButtonClick()
    {
        levelSelector.StartLastLevel();
    }
}
