/*
 * Sets the bundle label's text and colour from the current bundle pack info whenever a bundle is
 * entered.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectorBundleName : MonoBehaviour
{
    [SerializeField] Text nameHolder;

    public void OnEnterToBundle(int bundleIndex)
    {
        nameHolder.text = DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().GetCurrentBundleName();
        nameHolder.color = DBs.BundlePackInfosDB.GetCurrentBundlePackInfo().GetCurrentBundleColors().BundleNameColor;
    }
}
