/*
 * Decides whether to show the levels-skip popup when bundles are opened. Init hides the popup and
 * supplies the time tracker, and it must run before the properties or OnBundlesOpened are used,
 * because they read that tracker. OnBundlesOpened derives a stage from tutorial time and the
 * experiment variation. It shows the popup only while the persisted applied flag is false, and
 * then sets that flag.
 */
using System;
using System.Linq;
using UnityEngine;

public class LevelsSkipExperimentLogic : MonoBehaviour
{
    [SerializeField] private GUI_LevelsSkipPopup popup;

    private LevelsTimeTracker levelsTimeTracker;

    /// <summary>
    /// The tutorial is complete once the completed entries for bundle 0, pack 0 reach the level
    /// count of the first bundle pack's first bundle.
    /// </summary>
    public bool CompletedTutorial => levelsTimeTracker.LevelsCompleted.Count(x => x.bundleID == 0 && x.packID == 0) >= DBs.BundlePackInfosDB.BundlePackInfos[0].BundleInfos[0].LevelsInfo.Levels.Count;

    public float TutorialTime => levelsTimeTracker.LevelsCompleted.Where(x => x.bundleID == 0 && x.packID == 0).Sum(x => x.time);

    public int StageForPlayer => Singleton<LevelsExperiments>.Instance.Variation == LevelsExperimentValue.Auto? 1 : CalculatePlayerStage();

    /// <summary>
    /// Stored in PlayerPrefs as 0 or 1, so the flag persists between sessions.
    /// </summary>
    private bool wasApplied {

        get { return Convert.ToBoolean(PlayerPrefs.GetInt("WasLevelsSkipApplied", 0)); }

        set { PlayerPrefs.SetInt("WasLevelsSkipApplied", Convert.ToInt32(value)); }
    }

    public void Init(LevelsTimeTracker levelsTimeTracker)
    {
        popup.HidePopup();

        this.levelsTimeTracker = levelsTimeTracker;
    }

    /// <summary>
    /// Parses LevelsSkipRanges as "low-high". With "60-180", a time of 45 gives 3, 200 gives 1 and
    /// 120 gives 2. A time equal to a barrier falls into stage 2. A null or unparsable string, or
    /// one missing a part, also yields stage 2.
    /// </summary>
    private int CalculatePlayerStage()
    {
        try
        {
            string rangsString = GTMParameters.LevelsSkipRanges;
            rangsString = rangsString.Trim();
            string[] parts = rangsString.Split('-');
            float firstBarier = float.Parse(parts[0]);
            float secondBarier = float.Parse(parts[1]);

            float time = TutorialTime;

            if (time < firstBarier)
            {
                return 3;
            }
            else if (time > secondBarier)
            {
                return 1;
            }

            return 2;
        }
        catch (Exception){ 
            return 2;
        }
    }

    public void OnBundlesOpened()
    { 
        int stage = StageForPlayer;

        // Outside the Auto variation, stage-1 players are never shown the popup.
        bool canBeShown = Singleton<LevelsExperiments>.Instance.Variation == LevelsExperimentValue.Auto || stage > 1;

        if (DeviceStoredData.IsLevelsSkipExpEnable && CompletedTutorial && canBeShown && !wasApplied)
        {
            popup.ShowPoup(stage);
        }

        // The flag is set whether or not the popup appeared, so later calls never show it.
        wasApplied = true;
    }
}
