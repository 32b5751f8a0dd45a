/// <summary>
/// On Start, sets the text's font size to the configured value (35 by default) only when Is2_1Ratio
/// holds; otherwise the size is left as it is.
/// </summary>
public class RatioFontSize : UnityEngine.MonoBehaviour {
    [UnityEngine.SerializeField] private UnityEngine.UI.Text text;
    [UnityEngine.SerializeField] private int fontSize_2_1 = 35;
    
    private void Start() {
        Refresh();
    }

    private void Refresh() {
        if (CommonMethods.Is2_1Ratio()) {
            text.fontSize = fontSize_2_1;
        }
    }
}
