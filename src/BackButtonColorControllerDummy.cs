/*
 * Variant whose overrides do nothing, so it skips the bundle color lookup and every color fade.
 */
using UnityEngine;

public class BackButtonColorControllerDummy : BackButtonColorController
{
    public override void OnEnterToBundle()
    {
    }

    public override void AnimToGameplay()
    {
    }

    public override void AnimToGallery()
    {
    }

    public override void AnimToLevelSelector()
    {
    }
}
