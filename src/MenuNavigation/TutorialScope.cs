namespace MenuNavigation
{
    /// <summary>
    /// A tutorial screen holding the focus; a click on one of its elements ends it.
    /// </summary>
    public class TutorialScope : Scope
    {
        public void EndTutorial()
        {
            gameObject.SetActive(false);
        }
    }
}
