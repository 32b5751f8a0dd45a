/*
 * Drives a row of page-indicator dots on a ContinuesDotsScroll that moves in steps of spacing
 * along x. Refresh(count, current, highest) rebuilds the row from a pool and centers it on the
 * current dot. Refresh(index) then highlights one dot and steps the scroller until the stored
 * index matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScrollContinuesDots : MonoBehaviour, AnalogPageScrollListener <ScrollDot> {
	[SerializeField]
	private ScrollDotsPool dotsPool;
	[SerializeField]
	private float spacing;
	[SerializeField]
	private float dotScale;
	[SerializeField]
	private ContinuesDotsScroll dotsScroll;

	private List<ScrollDot> dots;
	private int current;

	public virtual void Init(){
		dotsScroll.Init(this, Vector3.right * spacing, true, false);
	}

	/// <summary>
	/// Order matters here: the dots must exist before the scroller receives dots[current]. The
	/// stored current already equals the index, so the final Refresh only sets highlight states
	/// without scrolling.
	/// </summary>
	public virtual void Refresh (int dotsCount, int current, int highestAvailable) {
		this.current = current;
		RespawnDots(dotsCount);
		SetDotsState(highestAvailable);
		dotsScroll.transform.localPosition = Vector3.zero;
		dotsScroll.SetNewContent(dotsCount,dots[current],  current, dotsScroll.transform.localPosition);
		SetPositionsToDots(current);
		Refresh (current);
	}

	private void RespawnDots (int dotsCount) {
		if (dots == null) {
			dots = new List<ScrollDot>();
		}

		int difference = (int)Mathf.Sign(dotsCount - dots.Count);

		// Adds pooled dots scaled by dotScale, or returns the last dots to the pool, until the
		// count matches; a zero count empties the list.
		while (dots.Count != dotsCount) {
			if (dots.Count < dotsCount) {
				ScrollDot nextDot = dotsPool.GetObject();
				nextDot.transform.SetParent(dotsScroll.transform);
				nextDot.transform.localScale = Vector3.one * dotScale;
				dots.Add(nextDot);
			} else {
				ScrollDot dot = dots[dots.Count - 1];
				dots.Remove(dot);
				dot.ReturnToPool();
			}
		}
	}

	private void SetDotsState (int highestNormal) {
		for (int index = 0; index < dots.Count; index++) {
			dots[index].SetType(index < highestNormal);
		}
	}

	private void SetPositionsToDots (int activeDot) {
		// Places each dot relative to the active one. For example, with spacing 0.5 and active dot
		// 2, dot 0 sits at x = -1 and dot 3 at 0.5.
		float zeroPosition = activeDot;

		for (int i = 0; i < dots.Count; i++) {
			float calculatedPosition = i - zeroPosition;
			dots[i].transform.localPosition = Vector3.right * calculatedPosition * spacing;
		}
	}

	public virtual void OnStartScrolling(){

	}

	public virtual void OnStartAutoscrollingTo(ScrollDot currentObject){
	}

	public virtual void Refresh(int currentIndex){

		for (int i = 0; i < dots.Count; i++) {
			dots[i].SetState(i == currentIndex);
		}

		// Makes one scroll call per index step; for example, moving from 1 to 4 calls ScrollRight
		// three times.
		while (current != currentIndex) {
			if (current < currentIndex) {
				dotsScroll.ScrollRight();
				current++;
			} else {
				dotsScroll.ScrollLeft();
				current--;
			}
		}
	}

	public virtual void AfterScrollingTo(ScrollDot current){
	}

	public virtual void RemoveObjects(List<ScrollDot> objectsToRemove){
	}

	public virtual void Activate(ScrollDot t, Vector3 vector3){

	}

	public virtual ScrollDot GetObject(int index){
		return dots[index];
	}

	public virtual void OnScrollingAbove(ScrollDot temp){
	}
}
