/*
 * Sets an image's sprite once in Awake: the Android icon on Android devices and the iOS icon on
 * every other platform.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlatformDependantIcon : MonoBehaviour {

    [SerializeField]
    Image img;

    [SerializeField]
    Sprite androidIcon;

    [SerializeField]
    Sprite iosIcon;

	void Awake ()
    {
        SetIcon();
	}

    void SetIcon()
    {
        if (PlatformRecognition.IsAndroidDevice)
        {
            img.sprite = androidIcon;
        }
        else
        {
            img.sprite = iosIcon;
        }
    }
}
