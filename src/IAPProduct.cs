/// <summary>
/// The in-app products; each name is the product name used with the store (IAPManager parses it
/// back with Enum.Parse).
/// </summary>
public enum IAPProduct
{
    HintPack1,
    HintPack2,
    HintPack3,
    HintPack4,
    HintPerLevel,
    UnlimitedHints,
    PremiumPack1,
    PremiumPack2,
    PremiumPack3,
    FuelPack1,
    FuelPack2,
    FuelPack3,
    FuelPack4,
    FuelMaxCap,
    UnlimitedFuel
}
