/*
 * Drives a progress value, phase, from 0 to just past 1 over duration seconds and passes each
 * value to the subclass's Calculate, which applies it to the animated target. A run begins in
 * StartAnimation, which is reached directly, from OnEnable after delay, or from StartWithDelay; it
 * resets phase through Restart and sets animating, so that Update advances phase in DoUpdate. When
 * phase passes 1, the animation either restarts (repeat) or snaps to Calculate(1) and runs OnEnd.
 * OnEnd fires OnAnimationEnd and the listener and may disable the component or deactivate the
 * GameObject. Skip and SkipToEnd reach the end state without waiting.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Component :
/// can be used in any script
/// should be added manually or automatically depend on concrete scenario
/// should not be added to any other component to minimize coupling, use during animation events / if needed to synchronize animations time -  must be by code via new Listener() only
/// </summary>
public abstract class BaseAnimation : MonoBehaviour
{
    /// <summary>
    /// Default no-op delegates let callers use += and invoke without null checks.
    /// </summary>
    public Action OnAnimationStart = () => { };
    public Action OnAnimationEnd = () => { };

    public float delay = 0;
    public float duration = 1;
    public bool startOnEnable = true;
    public bool useUnscaledTime = false;
    public bool repeat = false;

    public bool randomizePhaseOnStart = false;
    public bool deactivateOnAnimationEnd = false;

    public bool restartOnDisable = false;

    /// <summary>
    /// Progress passed to Calculate: 0 at the start and 1 at the end. It can pass 1 for one frame
    /// before DoUpdate applies Calculate(1).
    /// </summary>
    protected float phase;
    /// <summary>
    /// Gates Update. StartAnimation and UnPauseAnimation set it; OnEnd, PauseAnimation and
    /// OnDisable clear it.
    /// </summary>
    protected bool animating = false;

    /// <summary>
    /// Set only in Restart after the first Init. UnPauseAnimation uses it to tell whether the
    /// animation ever started.
    /// </summary>
    bool initialized = false; 
    /// <summary>
    /// Keeps the end from being reported twice in one run; OnEnable and StartAnimation reset it.
    /// </summary>
    bool wasEndAnimationReported = false;
    Coroutine startWithDelayCor;
    AnimationListener listener;

    #region callbacks

    protected abstract void Calculate(float phase);

    #endregion

    #region monobehaviour

    /// <summary>
    /// If a component neither starts on enable nor restarts on disable, it begins disabled, so
    /// Update stays idle until StartAnimation sets enabled.
    /// </summary>
    void Awake()
    {
        TryDisable();
    }

    void OnEnable()
    {
        wasEndAnimationReported = false;

        if (startOnEnable)
        {
            StartCoroutine(StartAnim());
        }
    }

    void OnDisable()
    {
        // Stopping coroutines also cancels a pending delayed start. A running animation snaps to
        // its final frame without the end callbacks; with restartOnDisable, Restart then replaces
        // that frame with the start frame.
        StopAllCoroutines();

        if (animating)
        {
            Calculate(1);
        }

        if (restartOnDisable)
        {
            Restart();
        }

        animating = false;
    }

    IEnumerator StartAnim()
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        // Uses the last stored listener, so a listener given to StartWithDelay is still there
        // after the wait.
        StartAnimation(listener);
    }

    #endregion

    #region public logic

    /// <summary>
    /// Cancels a delayed start and fires the start callbacks, listener before OnAnimationStart (the
    /// reverse of StartAnimation). Restart then makes sure Init has run, the final frame is shown,
    /// and OnEnd fires the end callbacks. The listener from the previous run is kept.
    /// </summary>
    public void SkipToEnd()
    {
        if (startWithDelayCor != null)
        {
            StopCoroutine(startWithDelayCor);
            startWithDelayCor = null;
        }

        animating = true;

        if (listener != null)
        {
            listener.OnAnimationStart();
        }
        OnAnimationStart();

        Restart();
        Calculate(1);

        OnEnd();
        animating = false;
    }

    public virtual void Skip()
    {
        // Setting phase to 1.1 makes the next DoUpdate exceed 1 whatever the time step. A
        // non-repeating animation then ends at once and a repeating one restarts. Nothing happens
        // while the animation is paused or idle.
        if (animating)
        {
            phase = 1.1f;
            DoUpdate();
        }
    }

    public void SkipToEnd(AnimationListener listener)
    {
        if (startWithDelayCor != null)
        {
            StopCoroutine(startWithDelayCor);
            startWithDelayCor = null;
        }

        // Unlike SkipToEnd(), this overload first replaces the stored listener, so the new
        // listener gets the start and end callbacks.
        this.listener = listener;
        animating = true;

        if (listener != null)
        {
            listener.OnAnimationStart();
        }
        OnAnimationStart();

        Restart();
        Calculate(1);

        OnEnd();
        animating = false;
    }

    /// <summary>
    /// Shows the start frame now and begins after delay. With delay 0 the coroutine finishes inside
    /// StartCoroutine, so the animation starts in this call. Init runs here and, on first use,
    /// again in Restart, so overrides must tolerate repeated calls.
    /// </summary>
    public void StartWithDelay(AnimationListener listener = null)
    {
        if (animating)
        {
            return;
        }
        this.listener = listener;

        enabled = true;
        Init();
        Restart();

        startWithDelayCor = StartCoroutine(StartAnim());
    }

    /// <summary>
    /// Ignored while already animating. It re-enables the component and resets phase, then notifies
    /// OnAnimationStart, the listener, and every BaseAnimationTriggerable on the same GameObject,
    /// in that order.
    /// </summary>
    public void StartAnimation(AnimationListener listener = null)
    {
        if (animating)
        {
            return;
        }

        enabled = true;
        this.listener = listener;
        wasEndAnimationReported = false;

        Init();
        Restart();

        animating = true;
        OnAnimationStart();
        if (listener != null)
        {
            listener.OnAnimationStart();
        }
        var animationTriggers = GetComponents<BaseAnimationTriggerable>();
        foreach (var trigger in animationTriggers)
        {
            trigger.OnStartAnimTrigger();
        }
    }

    public void PauseAnimation()
    {
        animating = false;
    }

    public void UnPauseAnimation()
    {
        // If Restart has never run, the animation starts from the beginning first; otherwise it
        // resumes from the kept phase.
        if (!initialized)
        {
            StartAnimation();
        }
        animating = true;
    }

    public void RestartForce()
    {
        Restart();
    }

    /// <summary>
    /// Sets phase to 0, or to a random value in [0,1] when randomizePhaseOnStart is on, and applies
    /// it at once so the target shows the start state before the first Update.
    /// </summary>
    protected virtual void Restart()
    {
        if (!initialized)
        {
            Init();
            initialized = true;
        }

        if (randomizePhaseOnStart)
        {
            phase = UnityEngine.Random.Range(0, 1f);
        }
        else
        {
            phase = 0;
        }
        Calculate(phase);
    }

    #endregion

    #region private logic

    void Update()
    {
        if (!animating)
        {
            return;
        }

        DoUpdate();
    }

    void DoUpdate()
    {
        // Example: duration 2 and a 0.02 s frame add 0.01, so a run takes about 100 frames.
        // useUnscaledTime keeps the animation moving when Time.timeScale is 0.
        phase += (!useUnscaledTime ? Time.deltaTime : Time.unscaledDeltaTime) / duration;
        Calculate(phase);
        if (phase > 1)
        {
            if (repeat)
            {
                Restart();
                // Restart may randomize phase, but this line forces 0, so repeated cycles start
                // from the beginning.
                phase = 0;
            }
            else if (wasEndAnimationReported == false)
            {
                // Snaps to the exact final state, because the Calculate call above received a
                // value above 1.
                Calculate(1);
                OnEnd();
                wasEndAnimationReported = true;
                TryDeactivate();
            }
        }
    }

    void TryDeactivate()
    {
        if (deactivateOnAnimationEnd)
        {
            gameObject.SetActive(false);
        }
    }

    void OnStart()
    {
    }

    void OnEnd()
    {
        animating = false;
        OnAnimationEnd();
        if (listener != null)
        {
            listener.OnAnimationEnd();
        }

        TryDisable();
    }

    void TryDisable()
    {
        // this != null uses Unity's destroyed-object check, so on a destroyed component the call
        // does nothing.
        if (this != null && startOnEnable == false && restartOnDisable == false)
        {
            enabled = false;
        }
    }

    protected virtual void Init() 
    {
        
    }

    #endregion
}
