namespace MenuNavigation
{
    public class TutorialScope : Scope
    {
        public void EndTutorial()
        {
            throw new System.NotImplementedException();
        }
    }
}
