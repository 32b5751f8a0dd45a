/*
 * Turns a mouse press and release on this object into a picture-click event for one level. A press
 * scales the button through the scaler; a release restores it, notifies the listener and plays the
 * click sound. Init must run before any click, Enable must run before clicks are reported, and
 * while the in-app store is open both mouse handlers return early.
 */
using UnityEngine;

namespace Unravel
{
    public class LevelInputModule : MonoBehaviour
    {
        [SerializeField]
        private ButtonPressScaler scaler;


        private bool isEnable;
        private bool disableNextClick;

        private OnPictureClickEvent listener;
        private Level level;

        public void Init(Level level)
        {
            this.level = level;
            scaler.Init();
        }
        /// <summary>
        /// Suppresses the release of a press already in progress; a new press while enabled clears
        /// the flag again.
        /// </summary>
        public void DisableNextClick()
        {
            scaler.Release();
            disableNextClick = true;
        }

        public void Enable(OnPictureClickEvent listener)
        {
            this.listener = listener;
            isEnable = true;
        }
        public void Disable()
        {
            scaler.Release();
            isEnable = false;
        }

        private void OnMouseDown()
        {
            if (InappStoreSceneManager.IsOpen)
            {
                return;
            }
            if (isEnable)
            {
                disableNextClick = false;

                scaler.Press();
            }
        }
        public void OnMouseUpAsButton()
        {
            if (InappStoreSceneManager.IsOpen)
            {
                return;
            }
            if (isEnable && !disableNextClick)
            {
                scaler.Release();

                listener.OnPictureClickEvent(level);
                Singleton<SoundManager>.Instance.PlayButtonClick();
            }

            // Cleared after every release (unless the store is open), so the suppression lasts one
            // click at most.
            disableNextClick = false;
        }
    }

}
