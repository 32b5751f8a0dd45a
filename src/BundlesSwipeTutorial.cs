/*
 * Shows or hides the swipe hint. It is hidden once more than 50 levels are unlocked, and shown
 * until a bundle pack has been scrolled. After that it fades through the alpha animation, or hides
 * at once when refreshed from Awake.
 */
using UnityEngine;

public class BundlesSwipeTutorial : MonoBehaviour
{
    [SerializeField]
    GameObject holder;

    [SerializeField]
    private BaseAnimation alphaAnimation;

    private void Awake()
    {
        Refresh(true);
    }

    public void Refresh(bool skipAnim = false)
    {
        // The check is strictly greater than, so the hint is still eligible at exactly 50 unlocked
        // levels.
        if (PrefsDataFacade.Instance.UnlockedLevelsCount() > 50)
        {
            holder.SetActive(false);
            return;
        }

        if (DeviceStoredData.HasEverScrolledBundlePack)
        {
            if (skipAnim)
            {
                holder.SetActive(false);
            }
            else
            {
                alphaAnimation.StartAnimation(null);
            }
        }
        else
        {
            holder.SetActive(true);
        }
    }
}
