/*
 * Cycles the camera through configured poses. The pose index grows by one on each click and is
 * wrapped separately against the positions, rotations and swipe rotations arrays, so the arrays
 * may differ in length. For example, index 4 picks entry 1 of a three-element array and entry 0 of
 * a two-element array.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	[SerializeField]
	private Vector3[] positions;

	[SerializeField]
	private Vector3[] rotations;

	[SerializeField]
	private int[] swipeRotations;

	[SerializeField]
	private SwipeHandler swipeHandler;

	private int poseIndex = 1;

	public void OnCameraChangeButtonClicked()
	{
		poseIndex++;
		Refresh();
	}

	private void Start()
	{
		poseIndex = 1;
		Refresh();
	}

	private void Refresh()
	{
		base.transform.position = positions[poseIndex % positions.Length];
		base.transform.rotation = Quaternion.Euler(rotations[poseIndex % rotations.Length]);
		// Feeds SwipeHandler the input rotation for this pose, so swipe directions are turned to
		// match the view.
		swipeHandler.inputRotation = swipeRotations[poseIndex % swipeRotations.Length];
	}
}
