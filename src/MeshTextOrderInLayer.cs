/*
 * Keeps a renderer's sorting order at a stored target. The target is applied again on each enable
 * and can be changed through SetLayer. Restart resets it to the value captured in Awake.
 */
using UnityEngine;
public class MeshTextOrderInLayer : MonoBehaviour {
	[SerializeField]
	private Renderer meshRenderer;
	[SerializeField]
	private int destinationOrderInLayer;
	private int originalDestinationOrderInLayer;

	public int CurrentLayer { get { return meshRenderer.sortingOrder; } }

	void Awake () {
		originalDestinationOrderInLayer = destinationOrderInLayer;
	}

	public void SetLayer (int layer) {
		destinationOrderInLayer = layer;
		meshRenderer.sortingOrder = layer;
	}

	void OnEnable () {
		SetLayer(destinationOrderInLayer);
	}

	public void Restart () {
		SetLayer(originalDestinationOrderInLayer);
	}
}
