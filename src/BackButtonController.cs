/*
 * Sends the Escape key to whichever BackButtonSupport registered most recently. Components push
 * themselves onto the list when enabled and remove themselves when disabled. On each frame, a
 * press invokes only the top entry.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BackButtonController : Singleton<BackButtonController>
{
    private List<BackButtonSupport> stack;

    protected override void Awakened()
    {
        base.Awakened();
        // The list is created here, so any Register call that comes before Awakened has no list to
        // add to.
        stack = new List<BackButtonSupport>();
    }

    public void Register(BackButtonSupport backButton)
    {
        stack.Add(backButton);
    }

    public void UnRegister(BackButtonSupport backButton)
    {
        var itemToDelete = stack.LastOrDefault(x => x == backButton);
        // Unregistering a component that is not in the list does nothing.
        if (itemToDelete != null)
        {
            stack.Remove(itemToDelete);
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // If the top entry is not active, the press is consumed without effect, and lower
            // entries are never tried.
            if (stack.Count > 0 && stack[stack.Count-1].IsActiveAndEnabled)
            {
                stack[stack.Count - 1].Invoke();
            }
        }
    }
}
