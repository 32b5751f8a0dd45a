/*
 * Each time the bundles scene opens, picks one offer at random from the eligible candidates and
 * activates only that offer's object. The offer shown last time is left out of the candidates, so
 * the same offer is not picked twice in a row while an alternative exists. The video offers are
 * eligible only when their experiments are active.
 */
using System.Collections.Generic;
using UnityEngine;

public class BundlesSpecialOfferManager : MonoBehaviour
{
	[SerializeField]
	private GameObject hintPackOffer;

	[SerializeField]
	private GameObject videoHintsOffer;

	[SerializeField]
	private GameObject fuelPackOffer;

	[SerializeField]
	private GameObject videoFuelOffer;

	private GameObject lastShowedOffer;

	public void OnBundlesSceneOpened()
	{
		List<GameObject> list = new List<GameObject>();
		if (lastShowedOffer != hintPackOffer)
		{
			list.Add(hintPackOffer);
		}
		if (MonetizationExperiments.VideoHintsActive() && lastShowedOffer != videoHintsOffer)
		{
			list.Add(videoHintsOffer);
		}
		if (FuelExperiments.IsOn && Singleton<FuelManager>.Instance.VideoFuelActive() && lastShowedOffer != videoFuelOffer)
		{
			list.Add(videoFuelOffer);
		}
		GameObject offer;
		if (list.Count > 0)
		{
			offer = list.RandomElement();
		}
		else
		{
			offer = hintPackOffer;
		}
		ShowOffer(offer);
	}

	private void ShowOffer(GameObject offer)
	{
		hintPackOffer.SetActive(hintPackOffer == offer);
		videoHintsOffer.SetActive(videoHintsOffer == offer);
		fuelPackOffer.SetActive(fuelPackOffer == offer);
		videoFuelOffer.SetActive(videoFuelOffer == offer);
		lastShowedOffer = offer;
	}
}
