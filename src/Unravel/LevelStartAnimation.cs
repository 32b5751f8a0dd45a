/*
 * Plays the level intro. It hides the player and every active field, then a coroutine brings in
 * the inner fields one at a time in random order, then the end field, and then starts the player's
 * entry animation. When the player reports that its entry has finished, the start field is shown,
 * the coroutine is stopped and OnAnimationEnd fires. Init must supply the player and spawner
 * first, and starting a new level stops any intro still running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Unravel
{
    public class LevelStartAnimation : MonoBehaviour
    {
        [SerializeField]
        private float delayBetweenField = 0.08f;
        [SerializeField]
        private float delayBeforePlayer = 0.2f;
        [SerializeField]
        private float delayBeforeEndField = 0.2f;
        [SerializeField]
        private bool disableAnimations;

        private PlayerEntryAnimation player;
        private LevelSpawner mapCreator;

        private Coroutine entryAnimation;

        private LevelVisualFieldsProvider currentLevel;

        /// <summary>
        /// Starts as an empty delegate, so it can be invoked when nothing has subscribed.
        /// </summary>
        public Action OnAnimationEnd = delegate { };

        public void Init(PlayerEntryAnimation player, LevelSpawner mapCreator)
        {
            this.player = player;
            this.mapCreator = mapCreator;
        }

        public void OnLevelStarted(LevelVisualFieldsProvider currentLevel)
        {
            // With animations off, nothing is hidden and no coroutine starts; the player's end
            // callback is invoked directly.
            if (disableAnimations)
            {
                SkipAnimation();
                return;
            }
            StopCurrentAnimation();

            this.currentLevel = currentLevel;

            List<VisualField> fields = new List<VisualField>();
            foreach (var row in currentLevel.Fields)
            {
                foreach (var field in row)
                {
                    // Start and finish fields are left out here: the finish is animated on its own
                    // after the rest, and the start is shown only when the player arrives.
                    if (field.gameObject.activeInHierarchy && !field.Field.IsFinishField && !field.Field.IsStartField)
                    {
                        fields.Add(field);
                    }
                }
            }

            Hide(currentLevel.Fields);

            entryAnimation = StartCoroutine(EntryAnimation(fields));
        }
        public void SkipAnimation()
        {
            player.OnEntryAnimationEnd();
        }

        private void Hide(List<List<VisualField>> fields)
        {
            player.Hide();

            foreach (var row in fields)
            {
                foreach (var field in row)
                {
                    if (field.gameObject.activeInHierarchy)
                    {
                        field.GetAnimationController().Hide();
                    }
                }
            }
        }

        /// <summary>
        /// Removing the handler does nothing if it was never added, which happens when the
        /// coroutine is stopped before it reaches the player step.
        /// </summary>
        private void StopCurrentAnimation()
        {
            if (entryAnimation != null)
            {
                StopCoroutine(entryAnimation);
                player.OnEntryAnimationEnd -= OnPlayerAnimationEnd;
            }
            entryAnimation = null;
        }

        private IEnumerator EntryAnimation(List<VisualField> fieldsToAnimate)
        {
            Singleton<SoundManager>.Instance.PlayBuildingField();

            while (fieldsToAnimate.Count > 0)
            {
                // Time before the end field is the field count times this delay plus
                // delayBeforeEndField: 10 fields at 0.08 s plus 0.2 s give 1 s.
                yield return new WaitForSeconds(delayBetweenField);

                VisualField randomField = fieldsToAnimate.RandomElement();

                RunEntryAnimationFor(randomField);
                // Removing each picked field keeps the loop finite and stops any field from
                // animating twice.
                fieldsToAnimate.Remove(randomField);
            }

            yield return new WaitForSeconds(delayBeforeEndField);

            RunEntryAnimationFor(currentLevel.EndField);

            yield return new WaitForSeconds(delayBeforePlayer);
            // Subscribed only now, so OnPlayerAnimationEnd cannot run before the player animation
            // starts.
            player.OnEntryAnimationEnd += OnPlayerAnimationEnd;
            player.StartEntryAnimation();
            // This wait only keeps the coroutine alive; the intro ends in OnPlayerAnimationEnd,
            // which stops it.
            yield return new WaitForSeconds(player.EntryDuration);
        }

        private void OnPlayerAnimationEnd()
        {
            currentLevel.StartField.GetAnimationController().Show();
            // Unsubscribes the handler before raising OnAnimationEnd, so a later player callback
            // does not run it again.
            StopCurrentAnimation();

            if (OnAnimationEnd != null)
            {
                OnAnimationEnd();
            }
        }

        private void RunEntryAnimationFor(VisualField field, bool force = false)
        {
            field.GetAnimationController().StartEntryAnimation(force);
        }
    }

}
