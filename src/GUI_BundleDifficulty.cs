/*
 * Shows the first Difficulty dots and tints every dot with the colour at index difficulty-1,
 * clamped into the settings list. Difficulty 3 with four dots shows three dots, each in
 * colours[2].
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_BundleDifficulty : MonoBehaviour
{

    [SerializeField]
    System.Collections.Generic.List<Image> dots;

    public void Init(BundleLevelsInfo bundle)
    {
        int difficulty = bundle.Difficulty;

        for (int i = 0; i < dots.Count; i++)
        {
            dots[i].gameObject.SetActive(((i + 1) <= difficulty));
        }

        System.Collections.Generic.List<Color> colors = DBs.CommonSettingsDB.DifficultyDotsColors;
        Color dotsColor = colors[Mathf.Clamp(difficulty - 1, 0, colors.Count - 1)];
        dots.ForEach(x => x.color = dotsColor);
    }
}
