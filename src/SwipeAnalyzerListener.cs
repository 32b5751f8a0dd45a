/*
 * Serves as the base for components that track whether a touch is held. While enabled, it
 * subscribes to SwipeAnalyzer's pointer events, setting isTouch on down and clearing it on up.
 */
using System;
using UnityEngine;

public class SwipeAnalyzerListener : MonoBehaviour {
	#region State
	protected bool isTouch;
	#endregion

	protected virtual void OnEnable () {
		SwipeAnalyzer.OnPointerDown += new Action(this.Activate);
		SwipeAnalyzer.OnPointerUp += new Action(this.Deactivate);
	}

	protected virtual void OnDisable () {
		SwipeAnalyzer.OnPointerDown -= new Action(this.Activate);
		SwipeAnalyzer.OnPointerUp -= new Action(this.Deactivate);
	}

	protected virtual void Activate () {
		this.isTouch = true;
	}

	protected virtual void Deactivate () {
		this.isTouch = false;
	}
}
