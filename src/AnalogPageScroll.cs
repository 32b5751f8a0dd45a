/*
 * Drives a horizontally paging strip of objects of type T. While dragging, it moves its own
 * transform with the pointer. On release it animates a snap to the next page, the previous page,
 * or back to the current one. Init must run first: it creates the lists and stores the listener,
 * which supplies objects by index and receives activation, removal and scrolling events. Activate
 * hooks the SwipeAnalyzer pointer events. From there, Update follows the drag, OnPointerUp picks
 * the target page and starts SnapToPosition, and AfterTransition trims the loaded objects around
 * the current one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class AnalogPageScroll<T> : MonoBehaviour, ActivationControl
{
	[SerializeField]
	private bool playSound = true;

	/// <summary>
	/// Minimum input magnitude before a drag starts. Init overwrites the inspector value.
	/// </summary>
	[SerializeField]
	private float deathZone = 0.1f;

	[SerializeField]
	protected float swipeTreshhold;

	[SerializeField]
	protected float distanceTreshhold;

	/// <summary>
	/// Used with referenceDeathZone to scale the dead zone to the device. At 320 dpi, with
	/// referenceDPI 160 and referenceDeathZone 2, Init sets deathZone to 4.
	/// </summary>
	[SerializeField]
	protected int referenceDPI;

	[SerializeField]
	protected float referenceDeathZone;

	/// <summary>
	/// When set, Init skips the DPI scaling and uses a fixed 0.3.
	/// </summary>
	[SerializeField]
	private bool constDeathZone;

	[SerializeField]
	protected AnimationCurve scrollingCurve;

	[SerializeField]
	protected float scrollDuration;

	/// <summary>
	/// Passed to GetObjectsInRange when trimming, and the number of times ActivateStaticNeightbors
	/// widens the loaded range.
	/// </summary>
	[SerializeField]
	protected int staticObjectsInScroll;

	protected AnalogPageScrollListener<T> listener;

	protected Vector3 oneScrollDistance;

	/// <summary>
	/// Loaded objects in on-screen order. It is kept parallel to objectsInScrollIndexes, which
	/// holds each object's index in the listener's content. AddObjectIfNotExist inserts into both
	/// lists at the same position.
	/// </summary>
	protected List<T> objectsInScroll;

	protected List<int> objectsInScrollIndexes;

	protected T currentObject;

	protected bool isActive;

	protected bool scrolling;

	protected bool isTouch;

	protected bool reverse;

	protected bool inputInvert;

	/// <summary>
	/// Count of objects the listener can supply. Valid indexes run from 0 to maxObjectsInScroll -
	/// 1.
	/// </summary>
	protected int maxObjectsInScroll;

	protected int currentObjectIndex;

	/// <summary>
	/// Local position when the current drag began. Drag offsets are added to it.
	/// </summary>
	protected Vector3 startPosition;

	/// <summary>
	/// Local position the strip rests at for the current object. Each page change shifts it by
	/// oneScrollDistance.
	/// </summary>
	protected Vector3 destinationPosition;

	/// <summary>
	/// Input delta already built up when the drag started. It is subtracted so the strip does not
	/// jump by the dead-zone distance.
	/// </summary>
	protected Vector3 inputOffset;

	/// <summary>
	/// Non-null while a snap animation runs. AfterTransition clears it, and a new pointer press
	/// stops it.
	/// </summary>
	protected Coroutine snapCoroutine;

	/// <summary>
	/// Direction of positive paging. It is flipped when reverse is set.
	/// </summary>
	protected Vector3 Right
	{
		get
		{
			return (!reverse) ? Vector3.right : (-Vector3.right);
		}
	}

	/// <summary>
	/// Equals -1 when input is inverted, which flips both drag direction and index steps.
	/// </summary>
	private float InvertInputFactor
	{
		get
		{
			return (!inputInvert) ? 1 : (-1);
		}
	}

	/// <summary>
	/// Distance the strip moves for a drag across the full screen width.
	/// </summary>
	protected abstract float ScreenWidth
	{
		get;
	}

	/// <summary>
	/// Sets deathZone to Screen.dpi / referenceDPI * referenceDeathZone, rounded to a whole number,
	/// unless constDeathZone forces 0.3. Then it stores the settings and creates empty lists.
	/// </summary>
	public virtual void Init(AnalogPageScrollListener<T> listener, Vector3 oneScrollDistance, bool reverse = false, bool inputInvert = false)
	{
		deathZone = Mathf.RoundToInt((float)Screen.dpi / (float)referenceDPI * referenceDeathZone);
		if (constDeathZone)
		{
			deathZone = 0.3f;
		}
		this.inputInvert = inputInvert;
		this.listener = listener;
		this.oneScrollDistance = oneScrollDistance;
		this.reverse = reverse;
		objectsInScroll = new List<T>();
		objectsInScrollIndexes = new List<int>();
	}

	/// <summary>
	/// Gives every loaded object back to the listener for removal, then records the new content
	/// size and current object. The current object is not added to the lists here.
	/// </summary>
	public virtual void SetNewContent(int availableObjectsCount, T current, int currentObjectIndex, Vector3 currentPosition)
	{
		RemoveAllObjects();
		maxObjectsInScroll = availableObjectsCount;
		objectsInScroll = new List<T>();
		objectsInScrollIndexes = new List<int>();
		destinationPosition = currentPosition;
		currentObject = current;
		this.currentObjectIndex = currentObjectIndex;
	}

	/// <summary>
	/// Replaces the lists without asking the listener to remove the old objects, then registers the
	/// new current object and loads its static neighbours. With invokeEvents it also activates the
	/// object and fires the start and end transition events at once, which trims the lists.
	/// </summary>
	public virtual void SetAsCurrent(T newObject, int newObjectIndex, Vector3 position, bool invokeEvents = false)
	{
		currentObject = newObject;
		destinationPosition = position;
		objectsInScroll = new List<T>();
		objectsInScrollIndexes = new List<int>();
		currentObjectIndex = newObjectIndex;
		AddObjectIfNotExist(currentObject, newObjectIndex, objectsInScroll.Count);
		ActivateStaticNeightbors();
		if (invokeEvents)
		{
			listener.Activate(currentObject, position);
			BeforeTransition();
			AfterTransition();
		}
	}

	public void SetAvaialbleObjectsCount(int max)
	{
		maxObjectsInScroll = max;
	}

	/// <summary>
	/// The isActive check prevents the handlers from being subscribed twice.
	/// </summary>
	public void Activate()
	{
		if (!isActive)
		{
			SwipeAnalyzer.OnPointerDown += OnPointerDown;
			SwipeAnalyzer.OnPointerUp += OnPointerUp;
		}
		isActive = true;
		scrolling = false;
	}

	public void Deactivate()
	{
		if (isActive)
		{
			SwipeAnalyzer.OnPointerDown -= OnPointerDown;
			SwipeAnalyzer.OnPointerUp -= OnPointerUp;
		}
		isActive = false;
		scrolling = false;
		isTouch = false;
	}

	public void ScrollLeft()
	{
		ScrollInDirection(-1);
	}

	public void ScrollRight()
	{
		ScrollInDirection(1);
	}

	public void ClearAll()
	{
		RemoveAllObjects();
	}

	/// <summary>
	/// Sets the kept range to zero for one call, so RemoveObjects is passed a range size of 0
	/// around the current object.
	/// </summary>
	public void ClearExcludingOnlyCurrent()
	{
		int savedStaticObjects = staticObjectsInScroll;
		staticObjectsInScroll = 0;
		RemoveObjects(currentObject);
		staticObjectsInScroll = savedStaticObjects;
	}

	public void Clear()
	{
		RemoveObjects(currentObject);
	}

	/// <summary>
	/// Arrow keys work whenever the strip is active, but dragging needs a pointer held down. A drag
	/// starts once input passes the dead zone and is more horizontal than vertical.
	/// </summary>
	protected virtual void Update()
	{
		if (isActive)
		{
			if (Input.GetKeyDown(KeyCode.LeftArrow))
			{
				ScrollLeft();
			}
			if (Input.GetKeyDown(KeyCode.RightArrow))
			{
				ScrollRight();
			}
		}
		if (!isActive || !isTouch)
		{
			return;
		}
		if (!scrolling && SwipeAnalyzer.InputMagnitude > deathZone && SwipeAnalyzer.AbsInputDelta.x > SwipeAnalyzer.AbsInputDelta.y)
		{
			StartScrolling();
		}
		if (scrolling)
		{
			float inputX = SwipeAnalyzer.InputDelta.x - inputOffset.x;
			float sign = Mathf.Sign(inputX);
			// Drag distance as a fraction of the screen width (or of 2 on TV), clamped to 0..1,
			// then scaled by ScreenWidth. For example, 540 px on a 1080 px screen with ScreenWidth
			// 10 moves the strip 5 units.
			float ratio = Mathf.InverseLerp(0f, (!PlatformRecognition.IsTV) ? Screen.width : 2, Mathf.Abs(inputX));
			float distance = ratio * ScreenWidth;
			// Past either end, the strip follows at a quarter of the distance.
			if (!IsMoveAvailableInDirection((int)sign))
			{
				distance /= 4f;
			}
			Vector3 localPosition = startPosition + Right * distance * sign * InvertInputFactor;
			base.transform.localPosition = localPosition;
		}
	}

	/// <summary>
	/// Pressing during a snap stops it and resumes dragging from where the strip is, so a page can
	/// be caught mid-animation.
	/// </summary>
	protected virtual void OnPointerDown()
	{
		if (snapCoroutine != null)
		{
			listener.OnScrollingAbove(currentObject);
			StopCoroutine(snapCoroutine);
			snapCoroutine = null;
			StartScrolling();
		}
		else
		{
			scrolling = false;
		}
		isTouch = true;
	}

	/// <summary>
	/// The page changes only when the normalized delta passes distanceTreshhold or the swipe
	/// history passes swipeTreshhold, the next index exists, and the movement was mostly
	/// horizontal. Otherwise destinationPosition is unchanged and the snap returns the strip to the
	/// current page.
	/// </summary>
	protected virtual void OnPointerUp()
	{
		isTouch = false;
		if (!scrolling)
		{
			return;
		}
		scrolling = false;
		float historyMagnitude = SwipeAnalyzer.HistoryMagnitude;
		float deltaSign = SwipeAnalyzer.DeltaSign.x;
		float normalizedDelta = SwipeAnalyzer.InputDeltaNormalized.x;
		bool canMove = IsMoveAvailableInDirection((int)deltaSign);
		if (Mathf.Abs(normalizedDelta) > distanceTreshhold || historyMagnitude >= swipeTreshhold)
		{
			if (canMove && SwipeAnalyzer.AbsInputDelta.x > SwipeAnalyzer.AbsInputDelta.y)
			{
				// For example, with deltaSign 1, not reversed and not inverted, the destination
				// moves one page right and the index rises by one.
				destinationPosition += oneScrollDistance * deltaSign * Right.x * InvertInputFactor;
				currentObjectIndex += (int)deltaSign * (int)InvertInputFactor;
				currentObject = listener.GetObject(currentObjectIndex);
			}
		}
		listener.OnStartAutoscrollingTo(currentObject);
		snapCoroutine = StartCoroutine(SnapToPosition(destinationPosition));
	}

	/// <summary>
	/// Animates along x only. The duration scales with the fraction of a page still to travel,
	/// clamped to 0.1..scrollDuration. With scrollDuration 0.5 and half a page left, the snap takes
	/// 0.25 s.
	/// </summary>
	protected virtual IEnumerator SnapToPosition(Vector3 toPosition)
	{
		Vector3 startAutoScrollingPosition = base.transform.localPosition;
		Vector3 difference = (toPosition - startAutoScrollingPosition).ChangeY(0f).ChangeZ(0f);
		float xAxisLength = Mathf.Abs(difference.x);
		float distanceToNextRatio = Mathf.InverseLerp(0f, oneScrollDistance.x, xAxisLength);
		float timeToEnd = Mathf.Clamp(distanceToNextRatio * scrollDuration, 0.1f, scrollDuration);
		PlayScrollSound(distanceToNextRatio);
		float phase = 0f;
		while (phase < 1f)
		{
			phase += Time.deltaTime / timeToEnd;
			base.transform.localPosition = startAutoScrollingPosition + scrollingCurve.Evaluate(phase) * difference;
			yield return null;
		}
		AfterTransition();
	}

	private void ScrollInDirection(int direction)
	{
		// Arrow keys are ignored while dragging, and at either end of the list. The direction is an
		// index step, so the input inversion that IsMoveAvailableInDirection applies is undone.
		if (!scrolling && IsMoveAvailableInDirection(direction * (int)InvertInputFactor))
		{
			if (snapCoroutine != null)
			{
				listener.OnScrollingAbove(currentObject);
				StopCoroutine(snapCoroutine);
			}
			currentObjectIndex += direction;
			currentObject = listener.GetObject(currentObjectIndex);
			destinationPosition += (float)direction * Right.x * oneScrollDistance;
			// Moving left inserts the new object at the front of the lists, otherwise at the end,
			// keeping them in on-screen order.
			int insertIndex = (direction != -1) ? objectsInScroll.Count : 0;
			AddObjectIfNotExist(currentObject, currentObjectIndex, insertIndex);
			listener.Activate(currentObject, destinationPosition);
			ActivateStaticNeightbors();
			BeforeTransition();
			listener.OnStartAutoscrollingTo(currentObject);
			snapCoroutine = StartCoroutine(SnapToPosition(destinationPosition));
		}
	}

	/// <summary>
	/// No sound plays when a tenth of a page or less remains.
	/// </summary>
	private void PlayScrollSound(float distanceToNextRatio)
	{
		if (playSound && distanceToNextRatio > 0.1f)
		{
			Singleton<SoundManager>.Instance.PlayScrollSwipe();
		}
	}

	/// <summary>
	/// Records the input and position the drag is measured from, then loads neighbours so adjacent
	/// pages are visible while dragging.
	/// </summary>
	private void StartScrolling()
	{
		scrolling = true;
		inputOffset = SwipeAnalyzer.InputDelta;
		startPosition = base.transform.localPosition;
		BeforeTransition();
		ActivateNeighbors();
	}

	private void BeforeTransition()
	{
		listener.OnStartScrolling();
	}

	private void AfterTransition()
	{
		snapCoroutine = null;
		RemoveObjects(currentObject);
		listener.AfterScrollingTo(currentObject);
	}

	/// <summary>
	/// Widens the loaded range by one index beyond its first and last entries, placing each new
	/// object a number of pages from destinationPosition. A side is skipped if that index is the
	/// current one, is already loaded, or the current object sits at that end.
	/// </summary>
	private void ActivateNeighbors()
	{
		int previousIndex = Mathf.Clamp(objectsInScrollIndexes.First() - 1, 0, objectsInScrollIndexes.Last());
		int nextIndex = Mathf.Clamp(objectsInScrollIndexes.Last() + 1, 0, maxObjectsInScroll - 1);
		int steps = 0;
		if (previousIndex != currentObjectIndex && !objectsInScroll.Contains(listener.GetObject(previousIndex)) && IsMoveAvailableInDirection(-1 * (int)InvertInputFactor))
		{
			steps = currentObjectIndex - previousIndex;
			T previousObject = listener.GetObject(previousIndex);
			listener.Activate(previousObject, destinationPosition - oneScrollDistance * steps);
			AddObjectIfNotExist(previousObject, previousIndex, 0);
		}
		if (nextIndex != currentObjectIndex && !objectsInScroll.Contains(listener.GetObject(nextIndex)) && IsMoveAvailableInDirection((int)InvertInputFactor))
		{
			steps = nextIndex - currentObjectIndex;
			T nextObject = listener.GetObject(nextIndex);
			listener.Activate(nextObject, destinationPosition + oneScrollDistance * steps);
			AddObjectIfNotExist(nextObject, nextIndex, objectsInScroll.Count);
		}
	}

	/// <summary>
	/// Keeps the excluded object and whatever GetObjectsInRange returns around it, then hands the
	/// removed list to the listener. A null or unloaded object clears both lists.
	/// </summary>
	private void RemoveObjects(T exluding)
	{
		List<T> removed = new List<T>(objectsInScroll);
		int excludedIndex = removed.IndexOf(exluding);
		if (exluding != null && excludedIndex != -1)
		{
			List<int> keptIndexes = objectsInScrollIndexes.GetObjectsInRange(excludedIndex, staticObjectsInScroll);
			objectsInScrollIndexes.Clear();
			objectsInScrollIndexes.AddRange(keptIndexes);
			List<T> keptObjects = objectsInScroll.GetObjectsInRange(excludedIndex, staticObjectsInScroll);
			removed.Remove(keptObjects);
			objectsInScroll.Clear();
			objectsInScroll.AddRange(keptObjects);
		}
		else
		{
			objectsInScroll.Clear();
			objectsInScrollIndexes.Clear();
		}
		listener.RemoveObjects(removed);
	}

	private void RemoveAllObjects()
	{
		List<T> objects = new List<T>(objectsInScroll);
		objectsInScroll.Clear();
		objectsInScrollIndexes.Clear();
		listener.RemoveObjects(objects);
	}

	/// <summary>
	/// Duplicates are detected with Equals, so an already loaded object keeps its place and index.
	/// </summary>
	private void AddObjectIfNotExist(T newObject, int objectIndex, int indexInList)
	{
		if (!objectsInScroll.Exists((T x) => x.Equals(newObject)))
		{
			objectsInScroll.Insert(indexInList, newObject);
			objectsInScrollIndexes.Insert(indexInList, objectIndex);
		}
	}

	/// <summary>
	/// Takes a step in input terms, flips it when input is inverted, and checks that the resulting
	/// index lies in 0..maxObjectsInScroll - 1.
	/// </summary>
	private bool IsMoveAvailableInDirection(int direction)
	{
		direction *= (int)InvertInputFactor;
		return currentObjectIndex + direction >= 0 && currentObjectIndex + direction < maxObjectsInScroll;
	}

	/// <summary>
	/// Each ActivateNeighbors call widens the range by one per side, so N calls load up to N
	/// neighbours on each side.
	/// </summary>
	private void ActivateStaticNeightbors()
	{
		if (staticObjectsInScroll > 0)
		{
			for (int i = 0; i < staticObjectsInScroll; i++)
			{
				ActivateNeighbors();
			}
		}
	}
}
