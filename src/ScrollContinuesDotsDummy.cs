/*
 * Disables the dot indicator behaviour. Every override does nothing and GetObject returns null, so
 * this component can sit wherever a ScrollContinuesDots is expected without building, showing or
 * scrolling any dots.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollContinuesDotsDummy : ScrollContinuesDots {
	public override void Init () {
	}

	public override void Refresh (int dotsCount, int current, int highestAvailable) {
	}

	public override void OnStartScrolling () {
	}

	public override void OnStartAutoscrollingTo (ScrollDot currentObject) {
	}

	public override void Refresh (int currentIndex) {
	}

	public override void AfterScrollingTo (ScrollDot current) {
	}

	public override void RemoveObjects (List<ScrollDot> objectsToRemove) {
	}

	public override void Activate (ScrollDot t, Vector3 vector3) {
	}

	public override ScrollDot GetObject (int index) {
		return null;
	}

	public override void OnScrollingAbove (ScrollDot temp) {
	}
}
