/*
 * Base class that tints an optional SpriteRenderer and Image with a colour chosen by the subclass.
 * The colour is applied on enable and on each bundle selection while enabled. It is also reapplied
 * every frame while runtime background updates are on.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class ButtonDynamicColor : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer sprite;

	[SerializeField]
	private Image image;

	protected abstract Color SelectedColor
	{
		get;
	}

	private void OnEnable()
	{
		Restart();
		BundlesSceneManager.OnBundleSelect += Restart;
	}

	private void OnDisable()
	{
		BundlesSceneManager.OnBundleSelect -= Restart;
	}

	private void Update()
	{
		if (DBs.BundlePackInfosDB.UpdateBgInRuntime)
		{
			Restart();
		}
	}

	public virtual void Restart()
	{
		if (sprite != null)
		{
			sprite.color = SelectedColor;
		}
		if (image != null)
		{
			image.color = SelectedColor;
		}
	}
}
