/// <summary>
/// Reward kinds; Hints, as the first member, is the default value.
/// </summary>
public enum RewardType
{
    Hints,
    Fuel
}
