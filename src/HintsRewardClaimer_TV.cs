using UnityEngine;

/// <summary>
/// The TV start screen's free-hints claim.
/// </summary>
public class HintsRewardClaimer_TV : MonoBehaviour
{
    public void Init()
    {
        throw new System.NotImplementedException();
    }
}
