/*
 * Shows the stored fuel amount in a text label, refreshing it each time the object is enabled and
 * whenever Refresh is called.
 */
using UnityEngine;

public class FuelCounter : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.UI.Text amountText;

    private void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        amountText.text = Singleton<PrefsDataFacade>.Instance.GetFuelAmount().ToString();
    }

    public void Add(int amount)
    {
        
    }

    public void Remove(int amount)
    {
        
    }
}
