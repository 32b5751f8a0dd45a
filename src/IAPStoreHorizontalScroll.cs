/// <summary>
/// Page scroll canvas specialised for store page controllers, adding no members.
/// </summary>
public class IAPStoreHorizontalScroll : AnalogPageScrollCanvas<IAPStorePageController> {

}
