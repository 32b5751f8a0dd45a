/*
 * On a button click, compares each level in every listed bundle with the levels of all bundles and
 * logs every match with bundle names and indices. It removes nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class RepeatedLevelsRemover : MonoBehaviour 
{
    [SerializeField] private List<BundleLevelsInfo> bundles;

    public void OnButtonClick() {
        for(int i = 0; i < bundles.Count; i++) {   
            RemoveRepeatedLevelsIn(bundles[i]);
        }        
    }

    private void RemoveRepeatedLevelsIn(BundleLevelsInfo bundleLevelsInfo) {
        List<string> levels = bundleLevelsInfo.Levels;

        for(int i = 0; i < levels.Count - 1; i++) {
            for(int j = 0; j < bundles.Count; j++) {
                for(int t = 0; t < bundles[j].Levels.Count; t++) {

                    // Skips comparing a level with itself, identified by the same bundle name and
                    // index. Each duplicate pair is therefore logged from both sides.
                    if(i == t && bundleLevelsInfo.name == bundles[j].name) {
                        continue;
                    }

                    if(levels[i] == bundles[j].Levels[t]) {
                        Debug.Log(bundleLevelsInfo.name + "  " + i + "       " + bundles[j].name + "  " + t);
                    }

                }
            }   
        }
    }

}
