/*
 * Shows the time elapsed since the last Restart as H:MM:SS, refreshed every frame. Only the Hours
 * component is printed, so whole days are dropped.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
	[SerializeField]
	private Text text;

	private DateTime startTime;

	public void Restart()
	{
		startTime = DateTime.UtcNow;
	}

	private void Update()
	{
		TimeSpan timeSpan = DateTime.UtcNow - startTime;
		text.text = $"{timeSpan.Hours:0}:{timeSpan.Minutes:00}:{timeSpan.Seconds:00}";
	}
}
