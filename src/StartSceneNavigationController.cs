/*
 * Manages navigation focus on the start scene. Entering focuses only the play button and
 * subscribes to the static store and options close events. When either event fires, focus returns
 * to the button that opened that screen and exit on the menu button is enabled. OnExitFromScene
 * must run to unsubscribe, because the static actions outlive this object.
 */
using UnityEngine;
using MenuNavigation;
using System;

public class StartSceneNavigationController : MonoBehaviour 
{
	[SerializeField]
	private ClickableElement iapStoreButton;
	[SerializeField]
	private ClickableElement optionsButton;
	[SerializeField]
	private ClickableElement playButton;

	/// <summary>
	/// Both actions start as empty delegates, so invoking them needs no null check.
	/// </summary>
	public static Action OnIAPStoreClosed = () => {};
	public static Action OnOptionsClosed = () => {};

	public void OnEnterToScene()
	{
		OnIAPStoreClosed += OnBackFromIAPStore;
		OnOptionsClosed += OnBackFromOptions;

		Singleton<NavigationController>.Instance.ActivateOnlyElement (playButton);
	}

	public void OnExitFromScene()
	{
		OnIAPStoreClosed -= OnBackFromIAPStore;
		OnOptionsClosed -= OnBackFromOptions;
	}

	private void OnBackFromIAPStore()
	{
		Singleton<NavigationController>.Instance.ActivateOnlyElement (iapStoreButton);
		AllowExitOnMenuButton_TV.Enable ();
	}

	private void OnBackFromOptions()
	{
		Singleton<NavigationController>.Instance.ActivateOnlyElement (optionsButton);
		AllowExitOnMenuButton_TV.Enable ();
	}
}
