/*
 * Moves a target in fixed steps for stepwise navigation and tracks which objects are currently in
 * the scroll. Next appends the new current object and Previous inserts it at the front. Once a
 * step passes 90% of its progress, the listener gets AfterTransition and every object except the
 * current one is passed to listener.RemoveObjects. At either end, the scroll does a short bounce
 * out and back with transition events turned off. Init must run first because the object list and
 * the listener are created there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DigitalInputScroll<T> : MonoBehaviour
{
	[SerializeField]
	private Transform target;

	[SerializeField]
	private AnimationCurve moveCurve;

	[SerializeField]
	private float scrollDuration;

	[SerializeField]
	private float scrollEndStrength;

	private Coroutine scrollCoroutine;

	private DigitalInputScrollListener<T> listener;

	private Vector3 oneScrollDistance;

	private Vector3 scrollStartPostion;

	private List<T> objectsInScroll;

	private T currentObject;

	private bool sendTransitionEvents = true;

	public Vector3 DestinationPosition
	{
		get;
		private set;
	}

	/// <summary>
	/// For example, a step of (10,0,0) with a strength of 0.2 gives a bounce of (2,0,0).
	/// </summary>
	private Vector3 ScrollEndDistance => oneScrollDistance * scrollEndStrength;

	public void Init(DigitalInputScrollListener<T> listener, Vector3 oneScrollDistance)
	{
		this.listener = listener;
		this.oneScrollDistance = oneScrollDistance;
		objectsInScroll = new List<T>();
	}

	public void Clear()
	{
		RemoveObjects(currentObject);
	}

	public void SetAsCurrent(T newObject, Vector3 position, bool invokeEvents = false)
	{
		currentObject = newObject;
		AddObjectIfNotExist(currentObject, objectsInScroll.Count);
		DestinationPosition = position;
		if (invokeEvents)
		{
			// These calls bypass SendIfAvailable, so they fire even after a scroll end has turned
			// events off.
			BeforeTransition();
			AfterTransition();
		}
	}

	public void Next(T nextObject)
	{
		sendTransitionEvents = true;
		currentObject = nextObject;
		AddObjectIfNotExist(currentObject, objectsInScroll.Count);
		ScrollDistance(oneScrollDistance);
		Singleton<SoundManager>.Instance.PlayScrollSwipe();
	}

	public void Previous(T previousObject)
	{
		sendTransitionEvents = true;
		currentObject = previousObject;
		AddObjectIfNotExist(currentObject, 0);
		ScrollDistance(-oneScrollDistance);
		Singleton<SoundManager>.Instance.PlayScrollSwipe();
	}

	/// <summary>
	/// Objects other than the current one are removed straight away, because the bounce sends no
	/// AfterTransition. Events stay off until the next Next or Previous.
	/// </summary>
	public void RightScrollEnd()
	{
		RemoveObjects(currentObject);
		sendTransitionEvents = false;
		StartCoroutine(ScrollThereAndBackCor(ScrollEndDistance, -ScrollEndDistance));
	}

	public void LeftScrollEnd()
	{
		RemoveObjects(currentObject);
		sendTransitionEvents = false;
		StartCoroutine(ScrollThereAndBackCor(-ScrollEndDistance, ScrollEndDistance));
	}

	private IEnumerator ScrollThereAndBackCor(Vector3 there, Vector3 back)
	{
		ScrollDistance(there);
		yield return new WaitForSeconds(0.01f);
		ScrollDistance(back);
	}

	private void ScrollDistance(Vector3 distance)
	{
		if (scrollCoroutine == null)
		{
			// scrollCoroutine is never set back to null, so after the first scroll every call
			// takes the else branch.
			scrollCoroutine = Scroll(distance);
		}
		else
		{
			StopCoroutine(scrollCoroutine);
			// The new move aims at the old destination plus this step, measured from where the
			// target is now. For example, with a destination x of 10, a step of 10 and the target
			// at x 4, the move is 16, ending at 20. Once a previous scroll has finished and the
			// curve ends at 1, the target sits at the destination, so this reduces to the step
			// alone.
			Vector3 vector = DestinationPosition + distance - target.localPosition;
			vector = vector.ChangeZ(0f);
			scrollCoroutine = Scroll(vector);
		}
	}

	private Coroutine Scroll(Vector3 distance)
	{
		scrollStartPostion = target.localPosition;
		DestinationPosition = scrollStartPostion + distance;
		SendIfAvailable(BeforeTransition);
		return StartCoroutine(ScrollCor());
	}

	private IEnumerator ScrollCor()
	{
		float phase = 0f;
		bool wasEventTriggered = false;
		while (phase < 1f)
		{
			// Progress uses scaled deltaTime divided by scrollDuration. A duration of 0.5 at 60
			// frames per second takes about 30 frames, and a raised Time.timeScale shortens that.
			phase = Mathf.Clamp01(phase + Time.deltaTime / scrollDuration);
			target.localPosition = Vector3.Lerp(scrollStartPostion, DestinationPosition, moveCurve.Evaluate(phase));
			// AfterTransition fires once, at 90%, so the listener reacts slightly before the
			// motion ends.
			if (phase > 0.9f && !wasEventTriggered)
			{
				wasEventTriggered = true;
				SendIfAvailable(AfterTransition);
			}
			yield return null;
		}
	}

	private void SendIfAvailable(Action action)
	{
		if (sendTransitionEvents)
		{
			action();
		}
	}

	private void BeforeTransition()
	{
		listener.BeforeTransition();
	}

	private void AfterTransition()
	{
		RemoveObjects(currentObject);
		listener.AfterTransition();
	}

	private void RemoveObjects(T exluding)
	{
		List<T> list = new List<T>(objectsInScroll);
		objectsInScroll.Clear();
		// If the current object is null, every object is handed to the listener and the list is
		// left empty.
		if (exluding != null)
		{
			list.Remove(exluding);
			objectsInScroll.Add(exluding);
		}
		listener.RemoveObjects(list);
	}

	private void AddObjectIfNotExist(T newObject, int index)
	{
		if (!objectsInScroll.Exists((T x) => x.Equals(newObject)))
		{
			// The index is Count for appending or 0 for prepending, which keeps the list in scroll
			// order.
			objectsInScroll.Insert(index, newObject);
		}
	}
}
