/*
 * Button for one language: a click forwards lang to OptionsController. SetFaded switches the image
 * between half-transparent white and opaque white. Rect exposes the image's RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetLanguageButton : MonoBehaviour
{
	[SerializeField]
	private OptionsController options;

	[SerializeField]
	private Image img;

	[SerializeField]
	private AvailableLanguages lang;

	public AvailableLanguages Lang
	{
		get
		{
			return lang;
		}
	}

	public RectTransform Rect
	{
		get
		{
			return img.rectTransform;
		}
	}

	public void OnButtonClicked()
	{
		options.OnSetLanguageClicked(lang);
	}

	public void SetFaded(bool isFaded)
	{
		if (isFaded)
		{
			img.color = new Color(1f, 1f, 1f, 0.5f);
		}
		else
		{
			img.color = Color.white;
		}
	}
}
