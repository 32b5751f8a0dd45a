/*
 * Awakened creates three AudioSources on this GameObject: looping music, one-shot effects and a
 * looping refresh-spinning source. Play checks the muted flag and the SFX option each time an
 * effect is played. The two looping sources are silenced through their mute property instead,
 * recomputed every frame and on Mute or UnMute.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the music and the effects through AudioSources of its own: effects only with the SFX
/// option on, music heard only with the Music option on, nothing while muted (during an ad).
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    [Serializable]
    public class Sound
    {
        public SoundType type;
        public AudioClip clip;
    }

    [SerializeField]
    private AudioClip musicClip;

    [SerializeField]
    private List<Sound> sounds = new List<Sound>();

    private AudioSource musicSource;
    private AudioSource effectsSource;
    private AudioSource spinningSource;
    private bool muted;

    protected override void Awakened()
    {
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.clip = musicClip;
        musicSource.loop = true;
        effectsSource = gameObject.AddComponent<AudioSource>();
        spinningSource = gameObject.AddComponent<AudioSource>();
        // The spinning clip is fixed here, so a later change to the sounds list does not reach
        // this source.
        spinningSource.clip = GetClip(SoundType.RefreshSpinning);
        spinningSource.loop = true;
        // Applies the stored options at once, so the loops have the right mute before the first
        // Update.
        UpdateMute();
    }

    /// <summary>
    /// The options screen only changes DeviceStoredData, so the sources follow it every frame.
    /// </summary>
    private void Update()
    {
        UpdateMute();
    }

    private void UpdateMute()
    {
        musicSource.mute = muted || !DeviceStoredData.Music;
        // The effects source is never muted here; Play skips new one-shots instead, so one already
        // sounding keeps playing when SFX is turned off.
        spinningSource.mute = muted || !DeviceStoredData.SFX;
    }

    public void Mute()
    {
        muted = true;
        UpdateMute();
    }

    public void UnMute()
    {
        muted = false;
        UpdateMute();
    }

    public void PlayMusicBG()
    {
        // Guarded so a repeated call does not restart the music from its beginning.
        if (!musicSource.isPlaying)
        {
            musicSource.Play();
        }
    }

    public void OnLevelEntered(int pathLength)
    {
        Play(SoundType.LevelEntered);
    }

    public void OnUndoUsed()
    {
        Play(SoundType.Undo);
    }

    public void PlayMove()
    {
        Play(SoundType.Move);
    }

    public void PlayMoveWrongDirection()
    {
        Play(SoundType.MoveWrongDirection);
    }

    public void PlayLevelCompleted()
    {
        Play(SoundType.LevelCompleted);
    }

    public void PlayRefreshSpinning()
    {
        // Starts even with SFX off; the mute that UpdateMute sets keeps it silent.
        spinningSource.Play();
    }

    public void StopRefreshSpinning()
    {
        spinningSource.Stop();
    }

    public void PlayBuildingField()
    {
        Play(SoundType.BuildingField);
    }

    public void PlayButtonClick()
    {
        Play(SoundType.ButtonClick);
    }

    public void PlayConfetti()
    {
        Play(SoundType.Confetti);
    }

    public void PlayNextLevelButtonClicked()
    {
        Play(SoundType.NextLevelButtonClicked);
    }

    public void PlayPopupShow()
    {
        Play(SoundType.PopupShow);
    }

    public void PlayPopupHide()
    {
        Play(SoundType.PopupHide);
    }

    public void PlayScrollSwipe()
    {
        Play(SoundType.ScrollSwipe);
    }

    public void PlayScrollTick()
    {
        Play(SoundType.ScrollTick);
    }

    public void PlaySoundFromSoundTriggeredByAnimation(SoundType soundType)
    {
        Play(soundType);
    }

    private void Play(SoundType soundType)
    {
        if (!muted && DeviceStoredData.SFX)
        {
            effectsSource.PlayOneShot(GetClip(soundType));
        }
    }

    private AudioClip GetClip(SoundType soundType)
    {
        Sound sound = sounds.Find(s => s.type == soundType);
        return sound != null ? sound.clip : null;
    }
}
