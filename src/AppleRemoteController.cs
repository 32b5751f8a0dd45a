/*
 * Polls the tvOS remote once per frame and exposes the result in two ways. Button presses are
 * stored for GetButton and broadcast through the static OnButtonClick. Swipes on the touch surface
 * are kept in Touch, built from the Horizontal and Vertical axes rather than from touch positions.
 * Update polls only when PlatformRecognition.IsTV is true, and blockInput stops polling. The
 * Simulate methods raise OnButtonClick directly.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class AppleRemoteController : Singleton<AppleRemoteController>
{
	/// <summary>
	/// One swipe gesture. TouchTime is the number of seconds since the swipe began. TouchSpeed
	/// divides only the last frame's delta by that whole time: a delta of (0.3, 0.4) after 0.25 s
	/// gives 0.5 / 0.25 = 2.
	/// </summary>
	public class TouchInfo
	{
		public float TouchTime;
		public Vector2 TouchStartPosition { get; set; }
		public Vector2 TouchPosition = Vector2.zero;
		public Vector2 TouchPositionDelta = Vector2.zero;
		public int TouchID;
		public float TouchSpeed { get { return TouchPositionDelta.magnitude / TouchTime; } }
	}

	private struct ButtonsValue
	{
		public bool menu;
		public bool pause_Play;
		public bool touchButton;
	}

	public enum Buttons
	{
		Menu,
		Pause_Play,
		TouchButton,
	}
	/// <summary>
	/// Starts as an empty lambda, so invoking it with no subscribers does nothing instead of
	/// dereferencing null.
	/// </summary>
	public static Action<Buttons> OnButtonClick = (Buttons a) => { };

	bool TURN_ON_SIMUlATOR = false;

	public TouchInfo Touch = null;

	private ButtonsValue buttonsValue;
	private Vector2 startTouchPosition;
	private Vector2 prevTouchPosition;
	private float startTouchTime;
	private bool startTouch = true;
	private GameObject appleRemoteSimulator;
	private bool blockInput;



	protected override void Awakened()
	{
		if (this.TURN_ON_SIMUlATOR == true)
		{
			this.appleRemoteSimulator.SetActive(true);
		}

		this.buttonsValue = new ButtonsValue();
	}



	private void OnDestroy()
	{
	}



	/// <summary>
	/// While blocked, Update clears the button state every frame and skips ReadButtons, so
	/// GetButton returns false, no events fire and Touch is not updated.
	/// </summary>
	public void SetBlockInput( bool blocked)
	{
		this.blockInput = blocked;
	}



	private void OnVideoOpen( string id)
	{
		this.SetBlockInput(true);
	}



	private void OnVideoClose( string id)
	{
		// Calls BlockInput by name after one second, so input stays blocked for that second after
		// the video closes.
		this.Invoke("BlockInput", 1f);
	}



	private void BlockInput()
	{
		this.SetBlockInput(false);
	}



	/// <summary>
	/// On non-TV platforms this removes the simulator object, if any, and this controller's
	/// GameObject.
	/// </summary>
	private void DestroyIfNotTV( bool isTV)
	{
		if (isTV == false)
		{
			if (this.appleRemoteSimulator != null)
			{
				Destroy(this.appleRemoteSimulator.gameObject);
			}

			Destroy(this.gameObject);
		}
	}



	private void Update()
	{
		if (PlatformRecognition.IsTV)
		{
			if (this.blockInput)
			{
				// Clearing here stops a press read before the block from being reported again
				// while blocked.
				this.buttonsValue = new ButtonsValue();
				return;
			}

			this.ReadButtons();
		}
	}



	private void ReadButtons()
	{
		if (this.TURN_ON_SIMUlATOR == false)
		{
			// A fresh struct is filled from GetButtonDown every frame, so each button reads true
			// only on the frame it went down.
			this.buttonsValue = new ButtonsValue();
			this.buttonsValue.pause_Play = Input.GetButtonDown("Pause");
			this.buttonsValue.menu = Input.GetButtonDown("Menu");
			this.buttonsValue.touchButton = Input.GetButtonDown("TouchButton");

			this.InvokeEvents();
		}
		
		// If there is no touch, or the first touch has ended, control falls through to the reset
		// block at the end.
		if(Input.touchCount>0)
		{
			if (Input.GetTouch (0).phase != TouchPhase.Ended)
			{	
				Touch lastTouch = Input.GetTouch (Input.touchCount-1);

				float horizontalValue = Input.GetAxis ("Horizontal");
				float verticalValue = Input.GetAxis ("Vertical");

				// An early return when either axis is near zero keeps Touch and startTouch as they
				// are, so the current swipe continues on the next frame.
				if (Mathf.Approximately(horizontalValue, 0) || Mathf.Approximately(verticalValue, 0))
				{
					return;
				}

				// On the first frame of a gesture a new TouchInfo is made and the start position
				// and time are recorded; later frames reuse it.
				if (this.startTouch) // CONTROLL TOUCH EVENTS
				{
					this.Touch = new TouchInfo();
					prevTouchPosition = startTouchPosition = this.Touch.TouchStartPosition = new Vector2 (horizontalValue, verticalValue);
					startTouchTime = Time.time;
					Touch.TouchID = lastTouch.fingerId;
				}
			
				for (int i = 1; i < Input.touchCount; i++)
				{
					Debug.Log("Touch"+i+" : "+Input.GetTouch(i).position+"  : "+Input.GetTouch(i).phase+" : "+horizontalValue+" : "+verticalValue);
				}
				
				this.Touch.TouchPosition = new Vector2 (horizontalValue, verticalValue);

				// The delta is measured from the previous frame's position, not from the start
				// position.
				this.Touch.TouchPositionDelta = this.Touch.TouchPosition - prevTouchPosition;

				prevTouchPosition = this.Touch.TouchPosition;
				
				this.Touch.TouchTime = Time.time - startTouchTime;
				startTouch = false;
				
				return;
			}
		}
		
		//lift the finger or no touch
		{
			// Touch becomes null for callers, and the next touch begins a new gesture.
			this.Touch = null;
			startTouch = true;
		}
	}



	private void InvokeEvents()
	{
		this.InvokeEvent(Buttons.Menu);
		this.InvokeEvent(Buttons.Pause_Play);
		this.InvokeEvent(Buttons.TouchButton);
	}



	private void InvokeEvent( Buttons button)
	{
		if (this.GetButton(button))
		{
			OnButtonClick(button);
		}
	}



	IEnumerator RefreshSettings()
	{
		for (int i = 0; i < 100; i++)
		{
			yield return new WaitForSeconds(1);
		}
	}



	/// <summary>
	/// Returns the state read in the last ReadButtons call, which is true only for the frame of the
	/// press.
	/// </summary>
	public bool GetButton( Buttons button)
	{
		switch (button)
		{
			case Buttons.Menu: return this.buttonsValue.menu;
			case Buttons.Pause_Play: return this.buttonsValue.pause_Play;
			case Buttons.TouchButton: return this.buttonsValue.touchButton;

			default: return false;
		}
	}



	/// <summary>
	/// These bypass blockInput and buttonsValue, so GetButton stays false for simulated presses.
	/// </summary>
	public void SimulateTouchButton()
	{
		OnButtonClick(Buttons.TouchButton);
	}

	public void SimulatePauseButton()
	{
		OnButtonClick(Buttons.Pause_Play);
	}

	public void SimulateMenuButton()
	{
		OnButtonClick(Buttons.Menu);
	}
}
