namespace MenuNavigation
{
    /// <summary>
    /// Shows or hides the highlight by switching this whole game object on and off.
    /// </summary>
    public class ButtonHighlightSetActive : Hightlight
    {
		
		protected override void Init()
		{

		}

		protected override void Activate()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Deactivating also stops this object's components and hides all its children in the
        /// scene.
        /// </summary>
        protected override void Deactivate()
        {
            gameObject.SetActive(false);
        }
    }
}
