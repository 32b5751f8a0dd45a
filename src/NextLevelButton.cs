/*
 * Shows and hides a next-level button with animations and scrolls the gallery to the next item
 * when clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class NextLevelButton : MonoBehaviour
{
    [SerializeField]
    BaseAnimation displayAnimation;

    [SerializeField]
    BaseAnimation hideAnimation;

    [SerializeField]
    Gallery gallery;

    [SerializeField]
    Button button;

    protected virtual void Awake()
    {
        if (!PlatformRecognition.IsTV)
        {
            // Outside TV the button starts hidden and becomes clickable only once its display
            // animation ends; on TV neither happens.
            displayAnimation.OnAnimationEnd += TurnOn;
            gameObject.SetActive(false);
        }
    }

    public virtual void Display()
    {
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
            displayAnimation.StartAnimation(null);
        }
    }
    
    public virtual void Hide()
    {
        // Interaction is turned off at once, before the hide animation plays.
        button.interactable = false;
        if (gameObject.activeInHierarchy)
        {
            hideAnimation.StartAnimation(null);
        }
    }

    public virtual void OnButtonClick()
    {
        gallery.ScrollToNext();
        Hide();
    }

    void TurnOn()
    {
        button.interactable = true;
    }
}
