/*
 * Starts grouped in and out animations. Only the first element of each list is checked: In runs
 * only if that object is inactive, and Out runs only if it is active.
 */
using System.Collections.Generic;
using UnityEngine;


public class InOutAnimation : UnityEngine.MonoBehaviour
{
	[SerializeField]
	private List<BaseAnimation> inAnimations;
	[SerializeField]
	private List<BaseAnimation> outAnimations;



	public void In()
	{
		if (this.inAnimations != null && this.inAnimations.Count > 0 && !this.inAnimations[0].gameObject.activeInHierarchy)
		{
			// Every object is activated before any animation starts, so no animation begins while
			// another in the group is still inactive.
			this.inAnimations.ForEach(( BaseAnimation x) => { x.gameObject.SetActive(true); });
			this.inAnimations.ForEach(( BaseAnimation x) => { x.StartWithDelay(null); });
		}
	}



	public void Out()
	{
		if (this.outAnimations != null && this.outAnimations.Count > 0 && this.outAnimations[0].gameObject.activeInHierarchy)
		{
			this.outAnimations.ForEach(( BaseAnimation x) => { x.gameObject.SetActive(true); });
			this.outAnimations.ForEach(( BaseAnimation x) => { x.StartWithDelay(null); });
		}
	}
}
