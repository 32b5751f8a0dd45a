/*
 * Places the object at a serialized offset from the local position captured on the first Apply.
 * Repeated Apply calls do not accumulate. Remove restores the captured position and does nothing
 * before any Apply.
 */
using UnityEngine;

public class PositionOffsetApplier : MonoBehaviour
{
	[SerializeField]
	private Vector3 offset;

	private bool wasFirstTimeApplied;

	private Vector3 originalPosition;

	public void Apply()
	{
		if (!wasFirstTimeApplied)
		{
			originalPosition = base.transform.localPosition;
			wasFirstTimeApplied = true;
		}
		base.transform.localPosition = originalPosition + offset;
	}

	public void Remove()
	{
		if (wasFirstTimeApplied)
		{
			base.transform.localPosition = originalPosition;
		}
	}
}
