/// <summary>
/// Decides what is heard: effects only with the SFX option on, music only with the Music option
/// on, nothing while muted (during an ad). No audio device exists here, so what would be heard is
/// kept in the properties below.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    private bool musicStarted;

    public bool IsMuted { get; private set; }
    public bool IsMusicPlaying
    {
        get { return musicStarted && DeviceStoredData.Music && !IsMuted; }
    }

    public bool IsRefreshSpinning { get; private set; }
    public SoundType? LastSound { get; private set; }

    public void Mute()
    {
        IsMuted = true;
    }

    public void UnMute()
    {
        IsMuted = false;
    }

    public void PlayMusicBG()
    {
        musicStarted = true;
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
        IsRefreshSpinning = true;
        Play(SoundType.RefreshSpinning);
    }

    public void StopRefreshSpinning()
    {
        IsRefreshSpinning = false;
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
        if (!IsMuted && DeviceStoredData.SFX)
        {
            LastSound = soundType;
        }
    }
}
