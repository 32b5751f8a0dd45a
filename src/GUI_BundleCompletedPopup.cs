/*
 * A popup for a completed bundle. ShowPoup stores the pack and bundle, sets the bundle name from
 * the pack database, picks singular or plural description and button texts, and shows the holder.
 * When the fuel experiment is on, the reward is a brush count from FuelExperiments for that pack
 * and bundle. Otherwise it is a hint count from MonetizationExperiments. Plural texts have the
 * count formatted in.
 */
using UnityEngine;
using UnityEngine.UI;


public class GUI_BundleCompletedPopup : MonoBehaviour
{
    [SerializeField]
    Text bundleName;

    [SerializeField]
    GameObject holder;

    [SerializeField]
    Text buttonText, descriptionText;

    int pack;
    int bundle;

    string DescriptionTextSingular
    {
        get
        {
            return FuelExperiments.IsOn ? LocHelper.GetString("YOU_HAVE_WON_BRUSH") : LocHelper.GetString("YOU_HAVE_WON_HINT");
        }
    }
    string DescriptionTextPlural
    {
        get
        {
            // The reward count is passed as the format argument, so the localized plural string
            // supplies the placeholder.
            return string.Format(FuelExperiments.IsOn ? LocHelper.GetString("YOU_HAVE_WON_BRUSHES") : LocHelper.GetString("YOU_HAVE_WON_HINTS"), RewardValue);
        }
    }

    string ButtonTextSingular
    {
        get
        {
            return FuelExperiments.IsOn ? LocHelper.GetString("CLAIM_FREE_BRUSH") : LocHelper.GetString("CLAIM_FREE_HINT");
        }
    }
    string ButtonTextPlural
    {
        get
        {
            return string.Format(FuelExperiments.IsOn ? LocHelper.GetString("CLAIM_FREE_BRUSHES") : LocHelper.GetString("CLAIM_FREE_HINTS"), RewardValue);
        }
    }

    int RewardValue
    {
        get
        {
            // Depends on the pack and bundle fields when fuel is on, so it is only meaningful
            // after ShowPoup has stored them.
            return FuelExperiments.IsOn ? FuelRewardValue() : MonetizationExperiments.BundleCompletedAmount;
        }
    }
    bool IsRewardGreaterThanOne
    {
        get
        {
            // A reward of 1 selects the singular texts; 3 selects the plural texts with 3
            // formatted in.
            return RewardValue > 1;
        }
    }

    private void Awake()
    {
        HidePopup();
    }

    public void ShowPoup(int pack, int bundle)
    {
        // Stored first because the reward lookup below reads these fields.
        this.pack = pack;
        this.bundle = bundle;

        bundleName.text = DBs.BundlePackInfosDB.BundlePackInfos[pack].GetBundleName(bundle);

        descriptionText.text = IsRewardGreaterThanOne ? DescriptionTextPlural : DescriptionTextSingular;
        buttonText.text = IsRewardGreaterThanOne ? ButtonTextPlural : ButtonTextSingular;

        holder.SetActive(true);
    }

    public void HidePopup()
    {
        holder.SetActive(false);
    }

    int FuelRewardValue()
    {
        return FuelExperiments.FuelReward(pack, bundle);
    }
}
