/// <summary>
/// Contract for anything that can show the premium popup on request.
/// </summary>
public interface PremiumPopupShower
{
    void ShowPremiumPopup();
}
