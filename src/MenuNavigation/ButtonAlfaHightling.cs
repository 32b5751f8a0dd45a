/*
 * Shows selection by scaling a canvas group above its default scale and switching its alpha. The
 * values come from the shared Highlights_TV database unless overrideDefaultValues selects the
 * serialized fields.
 */
using UnityEngine;

namespace MenuNavigation
{
	public class ButtonAlfaHightling : Hightlight
	{
		[SerializeField]
		private CanvasGroup canvasGroup;

		[SerializeField]
		private Vector3 defaultScale;

		/// <summary>
		/// When this is false, the three serialized values below are ignored.
		/// </summary>
		[SerializeField]
		private bool overrideDefaultValues;
		[SerializeField]
		private float selectedAlpha = 1f;
		[SerializeField]
		private float nonSelectedAlpha = 0.4f;
		[SerializeField]
		private float scaleFactor = 1.1f;

		public float SelectedAlpha 
		{ 
			get
			{
				return overrideDefaultValues ? selectedAlpha : DBs.Highlights_TV.SelectedAlpha;
			}
		}

		public float NotSelectedAlpha 
		{ 
			get
			{
				return overrideDefaultValues ? nonSelectedAlpha : DBs.Highlights_TV.NotSelectedAlpha;
			}
		}

		public float ScaleFactor 
		{ 
			get
			{
				return overrideDefaultValues ? scaleFactor : DBs.Highlights_TV.ScaleFactor;
			}
		}

		protected override void Init ()
		{

		}

		protected override void Activate ()
		{
			// For example, a default scale of (1,1,1) with factor 1.1 gives (1.1,1.1,1.1);
			// Deactivate restores defaultScale exactly.
			canvasGroup.transform.localScale = defaultScale * ScaleFactor;
			canvasGroup.alpha = SelectedAlpha;
		}

		protected override void Deactivate ()
		{
			canvasGroup.transform.localScale = defaultScale;
			canvasGroup.alpha = NotSelectedAlpha;
		}
    }
}
