/*
 * Variant whose overrides do nothing, so it never hides, animates or scrolls the gallery.
 */
using UnityEngine;

public class NextLevelButtonDummy : NextLevelButton
{
    protected override void Awake()
    {
        
    }

    public override void Display()
    {
        
    }

    public override void Hide()
    {
        
    }

    public override void OnButtonClick()
    {
		
    }
}
