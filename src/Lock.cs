/*
 * Restart hides the lock's game object; PictureFrame.Init calls it each time a frame is set up.
 */
using UnityEngine;

public class Lock : MonoBehaviour {
    public void Restart() {
        gameObject.SetActive(false);
    }
}
