/*
 * Displays a bundle's fuel entry cost, hidden after Init and shown only when the fuel experiment
 * is on. GetCost reads the value back from the label, yielding 0 if it doesn't parse.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GUI_BundleEntryFuelCost : MonoBehaviour
{
	[SerializeField]
	GameObject holder;
	
	[SerializeField]
	Text costText;

	public void Init(int costValue)
	{
		costText.text = costValue.ToString();
		Hide();
	}

	public void Display()
	{
		if(FuelExperiments.IsOn)
		{
			holder.SetActive(true);
		}
	}

	public void Hide()
	{
		holder.SetActive(false);
	}

	public int GetCost()
	{
		int value = 0;
		try
		{
			value = int.Parse(costText.text);
		}
		catch (Exception)
		{
			value = 0;
		}

		return value;
	}
}
