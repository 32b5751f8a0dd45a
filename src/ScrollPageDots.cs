/*
 * Page indicator with one dot per page. Display rebuilds the dots, lays them out in a horizontal
 * row, plays the enter animation if the object was inactive, and then sets their states through
 * Refresh. Hide plays the exit animation with this object as listener, and OnAnimationEnd then
 * destroys the dots and deactivates the object. OnAnimationEnd expects the list to exist, so Init
 * or Display must run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollPageDots : MonoBehaviour, AnimationListener
{
    #region Inspector Variables

    [SerializeField] private BaseAnimation enterAnimation;
    [SerializeField] private BaseAnimation exitAnimation;
    [SerializeField] private GameObject scrollDotPrefab;

    [SerializeField] private float spacing;

    [SerializeField] private float dotScale;

    #endregion Inspector Variables


    #region Private Variables

    private List<ScrollDot> dots;

    #endregion Private Variables

    #region Public Functions

    public void Init()
    {
        dots = new List<ScrollDot>();
    }

    public void Display(int currentPage, int pageWithNewLevel, int pageCount)
    {
        // Destroys the dots from an earlier call, so repeated calls do not stack copies.
        Remove();

        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
            // The enter animation plays only when the indicator was hidden, not on every refresh.
            enterAnimation.StartWithDelay();
        }
        // A page count of 0 leaves an empty list and creates no dots.
        dots = new List<ScrollDot>();
        for (int i = 0; i < pageCount; ++i)
        {
            ScrollDot dot = Instantiate(scrollDotPrefab, transform).GetComponent<ScrollDot>();
            dot.transform.localScale = Vector3.one * dotScale;
            dots.Add(dot);
        }

        List<List<ScrollDot>> list = new List<List<ScrollDot>>();
        list.Add(dots);

        GridLayout.ArragneOnGrid(
            gridCenter: transform.localPosition,
            buttonSlots: list,
            makeBottomToTop: false,
            sizeBetweenButtonSlots: new Vector2(0, spacing),
            additionalHeightOffset: 0,
            anchorToStart: true,
            hasPivotInCenter: false,
            horizontalOrientation: true
        );

        Refresh(currentPage, pageWithNewLevel);
    }

    public void Hide()
    {
        exitAnimation.StartWithDelay(this);
    }

    public void Refresh(int currentPage, int pageWithNewLevel)
    {
        if (dots == null)
        {
            return;
        }
        for (int i = 0; i < dots.Count; ++i)
        {
            // Dots up to and including pageWithNewLevel get one type and later dots the other. For
            // example, with pageWithNewLevel 2 of 5 pages, dots 0–2 get true and dots 3–4 get
            // false. Only the dot at currentPage is selected, and an out-of-range page selects
            // none.
            dots[i].SetType(i <= pageWithNewLevel);
            dots[i].SetState(i == currentPage);
        }
    }

    public void OnAnimationStart()
    {

    }

    public void OnAnimationEnd()
    {
        // Runs after the exit animation, so the dots stay visible while it plays.
        foreach (ScrollDot dot in dots)
            Destroy(dot.gameObject);

        dots.Clear();

        gameObject.SetActive(false);
    }

    #endregion Public Functions

    #region Private Functions

    /// <summary>
    /// Destroys the current dot objects and empties the list, but leaves the indicator object
    /// active.
    /// </summary>
    public void Remove()
    {
        if (dots != null)
        {
            foreach (ScrollDot dot in dots)
                Destroy(dot.gameObject);

            dots.Clear();
        }
    }
    #endregion Private Functions
}
