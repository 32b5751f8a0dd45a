/*
 * Serializable sprite list, so Unity can save it and edit it in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AnimationAtlas {
    public List<Sprite> sprites;
}
