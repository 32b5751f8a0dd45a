using UnityEngine;

/// <summary>
/// Default look of a focused and an unfocused TV button (ButtonAlfaHightling).
/// </summary>
public class Highlights_TV : ScriptableObject
{
    [SerializeField]
    private float selectedAlpha = 1f;

    [SerializeField]
    private float notSelectedAlpha = 0.4f;

    [SerializeField]
    private float scaleFactor = 1.1f;

    public float SelectedAlpha
    {
        get { return selectedAlpha; }
    }

    public float NotSelectedAlpha
    {
        get { return notSelectedAlpha; }
    }

    public float ScaleFactor
    {
        get { return scaleFactor; }
    }
}
