/*
 * When this singleton first wakes, it clones every listed prefab under its own object and keeps
 * that object alive across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalInitializer : Singleton<GlobalInitializer> {
	public List<Transform> m_globalsPrefab;

	protected override void Awakened () {
		base.Awakened();

		m_globalsPrefab.ForEach(v => {
			Transform obj = Instantiate(v);
			obj.SetParent(gameObject.transform);
		});

		DontDestroyOnLoad(gameObject);
	}

	[ContextMenu("Delete Player Prefs")]
	private void DeletePrefs () {
		PlayerPrefs.DeleteAll();
	}
}
