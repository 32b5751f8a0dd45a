/*
 * Grows the object from zero to the scale captured in Init along entryAnimationCurve over
 * entryDuration seconds. It invokes OnEntryAnimationStart before growing and OnEntryAnimationEnd
 * after. Init must run before any animation, because Hide and StopCurrentAnimation restore the
 * scale it records.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlayerEntryAnimation : MonoBehaviour
{
	[SerializeField]
	[Header("EntryAnimation")]
	private AnimationCurve entryAnimationCurve;

	[SerializeField]
	private float entryDuration;

	private Vector3 defaultScale;

	private Coroutine currentAnimation;

	public Action OnEntryAnimationEnd = delegate
	{
	};

	public Action OnEntryAnimationStart = delegate
	{
	};

	public float EntryDuration
	{
		get
		{
			return entryDuration;
		}
	}

	public void Init()
	{
		defaultScale = base.transform.localScale;
	}

	public void Hide()
	{
		StopCurrentAnimation();
		base.transform.localScale = Vector3.zero;
	}

	public void StartEntryAnimation()
	{
		StopCurrentAnimation();
		// Coroutines cannot start on an inactive object, so in that case nothing runs and no start
		// event is raised.
		if (base.isActiveAndEnabled)
		{
			OnEntryAnimationStart();
			if (currentAnimation == null)
			{
				currentAnimation = StartCoroutine(Entry());
			}
		}
	}

	private IEnumerator Entry()
	{
		float phase = 0f;
		base.transform.localScale = Vector3.zero;
		// phase can pass 1 on the last frame, and LerpUnclamped lets the curve overshoot. For
		// example, 0.5 s at 60 fps gives about 30 frames.
		while (phase <= 1f)
		{
			phase += Time.deltaTime / entryDuration;
			Vector3 resultScale = Vector3.LerpUnclamped(Vector3.zero, defaultScale, entryAnimationCurve.Evaluate(phase));
			base.transform.localScale = resultScale;
			yield return null;
		}
		OnEntryAnimationEnd();
		StopCurrentAnimation();
	}

	private void StopCurrentAnimation()
	{
		// Called mid-animation, this snaps the scale to defaultScale. Entry calls it at its end as
		// well, which sets the exact final scale.
		if (currentAnimation != null)
		{
			StopCoroutine(currentAnimation);
			base.transform.localScale = defaultScale;
		}
		currentAnimation = null;
	}
}
