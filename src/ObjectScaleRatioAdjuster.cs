/*
 * On Awake, sets the local scale to one of two serialized vectors, chosen by
 * CommonMethods.Is2_1Ratio().
 */
using UnityEngine;

public class ObjectScaleRatioAdjuster : MonoBehaviour
{
	[SerializeField]
	private Vector3 ratio1_2;

	[SerializeField]
	private Vector3 otherRatio;

	private void Awake()
	{
		if (CommonMethods.Is2_1Ratio())
		{
			base.transform.localScale = ratio1_2;
		}
		else
		{
			base.transform.localScale = otherRatio;
		}
	}
}
