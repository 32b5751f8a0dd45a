/*
 * Scope subtype that adds no behaviour of its own; Awake just runs the base setup.
 */
namespace MenuNavigation
{
	public class ActiveChildScope : Scope
	{
		protected override void Awake ()
		{
			base.Awake ();
		}
	}
}
