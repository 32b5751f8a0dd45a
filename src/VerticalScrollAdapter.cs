/*
 * A ScrollRect base class that tells a listener when a drag begins, but only when the drag is
 * mostly vertical, and always when a drag ends. It turns input on or off for every item in the
 * list. It plays a tick sound whenever the normalized vertical position has moved more than one
 * item's share since the last tick.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class VerticalScrollAdapter<T> : ScrollRect where T : InputEnableChangeable
{
	[SerializeField]
	private ScrollRect scrollRect;

	private ScrollEventsListener listener;

	private float lastSoundPhase;

	private float oneItemPhaseOffset;

	protected List<T> objectsInScroll;

	public virtual void Init(ScrollEventsListener listener, List<T> objectsInScroll)
	{
		this.listener = listener;
		this.objectsInScroll = objectsInScroll;
		// Each item's share of the normalized range, for example 0.25 with four items. An empty
		// list gives infinity, so no ticks play.
		oneItemPhaseOffset = 1f / (float)objectsInScroll.Count;
	}

	public int GetObjectsCount()
	{
		return objectsInScroll.Count;
	}

	public void EnableScrolling()
	{
		base.enabled = true;
	}

	public void DisableScrolling()
	{
		// Disabling the component also stops this class's Update, so the scroll ticks stop as
		// well.
		base.enabled = false;
	}

	public override void OnBeginDrag(PointerEventData eventData)
	{
		base.OnBeginDrag(eventData);
		// The base drag always runs; only the listener notification is filtered by direction.
		if (SwipeAnalyzer.AbsInputDelta.y > SwipeAnalyzer.AbsInputDelta.x && listener != null)
		{
			listener.OnBeginDrag();
		}
	}

	public override void OnEndDrag(PointerEventData eventData)
	{
		base.OnEndDrag(eventData);
		if (listener != null)
		{
			listener.OnEndDrag();
		}
	}

	public virtual void EnableInput()
	{
		foreach (T objectsIn in objectsInScroll)
		{
			objectsIn.EnableInput();
		}
	}

	public virtual void DisableInput()
	{
		foreach (T objectsIn in objectsInScroll)
		{
			objectsIn.DisableInput();
		}
	}

	private void Update()
	{
		// Before Init the share is 0, so any position change plays a tick.
		if (Mathf.Abs(lastSoundPhase - base.verticalNormalizedPosition) > oneItemPhaseOffset)
		{
			lastSoundPhase = base.verticalNormalizedPosition;
			Singleton<SoundManager>.Instance.PlayScrollTick();
		}
	}
}
