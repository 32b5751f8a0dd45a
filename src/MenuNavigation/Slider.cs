/*
 * Turns a UI slider into a navigation Scope. Input along the slider's axis changes its value, and
 * input across the axis passes to a neighbour. Awake caches the Unity slider and fixes the
 * orientation from slider.direction. Each PerformNavigation overload looks up the neighbour for
 * the input direction in the navigation field. AnalyzeNavigation then either calls MoveSlider or
 * hands the input on through NavigateTo. The NavigationDirection and NavigationDirectionV2 paths
 * mirror each other step for step.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MenuNavigation
{
    /// <summary>
    /// Works in a way that sider can be iterated by navigation input even if a navigation reaches it 
    /// from a direction that is orthogonal with slider's orientation. If incoming navigationInfo has orthogonal direction 
    /// comparing to sliders orientation it is just passed through slider to another element.
    /// <para>eg. For Horizontal slider - navigation to this slider from up/down directions passes through slider,
    /// navigation from left/right directions iterates value of slider.</para>
    /// </summary>
    [RequireComponent(typeof(UnityEngine.UI.Slider))]
    public class Slider : Scope
    {
        /// <summary>
        /// Equals the underlying value of Orientation.Horizontal (0), so comparing the int cast of
        /// orientation with it tests for a horizontal slider.
        /// </summary>
        private const int NORMALIZED_ON = 0;
        private UnityEngine.UI.Slider slider;
        /// <summary>
        /// Defaults to Horizontal and is replaced in Awake by CheckOrientation.
        /// </summary>
        private Orientation orientation = Orientation.Horizontal;

        private enum Orientation
        {
            Horizontal,
            Vertical
        }

        [Header("Slider")]
        [SerializeField] private float sliderSpeed = 0.1f;

        protected override void Awake()
        {
            base.Awake();
            slider = GetComponent<UnityEngine.UI.Slider>();
            // CheckOrientation reads slider, so the component has to be fetched before this call.
            CheckOrientation();
        }

        /// <summary>
        /// Runs only from Awake, so later changes to slider.direction do not update orientation.
        /// </summary>
        private void CheckOrientation()
        {
            switch (slider.direction)
            {
                case UnityEngine.UI.Slider.Direction.LeftToRight:
                case UnityEngine.UI.Slider.Direction.RightToLeft:
                    orientation = Orientation.Horizontal;
                    break;
                case UnityEngine.UI.Slider.Direction.BottomToTop:
                case UnityEngine.UI.Slider.Direction.TopToBottom:
                    orientation = Orientation.Vertical;
                    break;
            }
        }

        public override void Activate()
        {
            base.Activate();
            // This runs after base.Activate, so it overrides whatever active element the base call
            // leaves behind.
            NavigationController.Instance.ActiveElement = null;
        }
        public override void PerformNavigation(NavigationInfo navigationInfo)
        {
            // Stays null when no case matches. The neighbour is used only when input crosses the
            // slider's axis.
            NavigationElement element = null;
            switch (navigationInfo.Direction)
            {
                case NavigationDirection.Left:
                    element = navigation.Left;
                    break;
                case NavigationDirection.Up:
                    element = navigation.Up;
                    break;
                case NavigationDirection.Right:
                    element = navigation.Right;
                    break;
                case NavigationDirection.Down:
                    element = navigation.Down;
                    break;
            }

            // The neighbour is looked up for every input, but AnalyzeNavigation ignores it when
            // the slider moves instead.
            AnalyzeNavigation(navigationInfo, element);
        }

        public override void PerformNavigation(NavigationInfoV2 navigationInfoV2)
        {
            NavigationElement element = null;

            // Checks run in the order WW, NN, SS, EE. The first match picks the neighbour, and
            // element stays null if none match.
            if (Utilities.IsMatch(NavigationDirectionV2.WW, navigationInfoV2.Direction))
            {
                element = navigation.Left;
            }
            else if (Utilities.IsMatch(NavigationDirectionV2.NN, navigationInfoV2.Direction))
            {
                element = navigation.Up;
            }
            else if (Utilities.IsMatch(NavigationDirectionV2.SS, navigationInfoV2.Direction))
            {
                element = navigation.Down;
            }
            else if (Utilities.IsMatch(NavigationDirectionV2.EE, navigationInfoV2.Direction))
            {
                element = navigation.Right;
            }

            AnalyzeNavigation(navigationInfoV2, element);
        }

        private void AnalyzeNavigation(NavigationInfo navigationInfo, NavigationElement element)
        {
            // For example, a horizontal slider receiving Left or Right moves its value, while Up
            // or Down goes to navigation.Up or navigation.Down.
            switch (navigationInfo.Direction)
            {
                case NavigationDirection.Left:
                case NavigationDirection.Right:
                    if ((int)orientation == NORMALIZED_ON) MoveSlider(navigationInfo.Direction);
                    else NavigateTo(element, navigationInfo);
                    break;
                case NavigationDirection.Up:
                case NavigationDirection.Down:
                    if (orientation == Orientation.Vertical) MoveSlider(navigationInfo.Direction);
                    else NavigateTo(element, navigationInfo);
                    break;
            }
        }

        private void AnalyzeNavigation(NavigationInfoV2 navigationInfoV2, NavigationElement element)
        {
            // Horizontal matches are tested before vertical ones, so a direction matching both is
            // treated as horizontal. A direction matching neither changes nothing.
            if (Utilities.IsMatch(NavigationDirectionV2.WW, navigationInfoV2.Direction)
                || Utilities.IsMatch(NavigationDirectionV2.EE, navigationInfoV2.Direction))
            {
                if ((int)orientation == NORMALIZED_ON) MoveSlider(navigationInfoV2.Direction);
                else NavigateTo(element, navigationInfoV2);
            }
            else if (Utilities.IsMatch(NavigationDirectionV2.SS, navigationInfoV2.Direction)
                || Utilities.IsMatch(NavigationDirectionV2.NN, navigationInfoV2.Direction))
            {
                if (orientation == Orientation.Vertical) MoveSlider(navigationInfoV2.Direction);
                else NavigateTo(element, navigationInfoV2);
            }
        }

        /// <summary>
        /// The sign starts from the fill direction: +1 for LeftToRight or BottomToTop, and -1 for
        /// the reversed directions. Up and Right keep the sign, while Left and Down flip it. For
        /// example, on a RightToLeft slider with sliderSpeed 0.1, Left gives -1 * -1 = +1, so
        /// normalizedValue rises by 0.1 and the handle moves left.
        /// </summary>
        private void MoveSlider(NavigationDirection direction)
        {
            int mod = 1;

            switch (slider.direction)
            {
                case UnityEngine.UI.Slider.Direction.LeftToRight:
                case UnityEngine.UI.Slider.Direction.BottomToTop:
                    mod = 1;
                    break;
                case UnityEngine.UI.Slider.Direction.RightToLeft:
                case UnityEngine.UI.Slider.Direction.TopToBottom:
                    mod = -1;
                    break;
            }

            switch (direction)
            {
                case NavigationDirection.Up:
                case NavigationDirection.Right:
                    mod *= 1;
                    break;
                case NavigationDirection.Left:
                case NavigationDirection.Down:
                    mod *= -1;
                    break;
            }
            // Unity's slider keeps the value within its range, so repeated presses at an end leave
            // it there.
            slider.normalizedValue += sliderSpeed * mod;
        }

        /// <summary>
        /// Uses the same sign rules as the NavigationDirection overload: EE and NN keep the sign,
        /// and WW and SS flip it. A direction matching neither keeps the fill-direction sign.
        /// </summary>
        private void MoveSlider(NavigationDirectionV2 directionV2)
        {
            var mod = 1;

            switch (slider.direction)
            {
                case UnityEngine.UI.Slider.Direction.LeftToRight:
                case UnityEngine.UI.Slider.Direction.BottomToTop:
                    mod = 1;
                    break;
                case UnityEngine.UI.Slider.Direction.RightToLeft:
                case UnityEngine.UI.Slider.Direction.TopToBottom:
                    mod = -1;
                    break;
            }

            if (Utilities.IsMatch(NavigationDirectionV2.EE, directionV2)
                || Utilities.IsMatch(NavigationDirectionV2.NN, directionV2))
            {
                mod *= 1;
            }
            else if (Utilities.IsMatch(NavigationDirectionV2.WW, directionV2)
                     || Utilities.IsMatch(NavigationDirectionV2.SS, directionV2))
            {
                mod *= -1;
            }
            slider.normalizedValue += sliderSpeed * mod;
        }
    }
}
