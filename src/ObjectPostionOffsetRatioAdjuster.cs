/*
 * On Awake, shifts the local position by one of two serialized offsets, chosen by
 * CommonMethods.Is2_1Ratio().
 */
using UnityEngine;

public class ObjectPostionOffsetRatioAdjuster : MonoBehaviour
{
	[SerializeField]
	private Vector3 ratio1_2;

	[SerializeField]
	private Vector3 otherRatio;

	private void Awake()
	{
		if (CommonMethods.Is2_1Ratio())
		{
			base.transform.localPosition += ratio1_2;
		}
		else
		{
			base.transform.localPosition += otherRatio;
		}
	}
}
