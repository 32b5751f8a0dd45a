/// <summary>
/// Sits between the swipe handlers and the player: a swipe reaches the player only while the fuel
/// rules allow moves, and it counts as a move for fuel and for the tutorial analytics.
/// </summary>
public class PlayerSwipeProxy
{
    private readonly SwipeListener player;
    private readonly FuelUseController fuelUseController;

    public PlayerSwipeProxy(Player player, FuelUseController fuelUseController)
    {
        this.player = player;
        this.fuelUseController = fuelUseController;

        SwipeHandler.OnSwipe += OnSwipe;
        ConstantSwipeHandler.OnSwipe += OnSwipe;
    }

    private void OnSwipe(SwipeDirection direction, InputType inputType)
    {
        if (!fuelUseController.IsMoveAvailable())
        {
            return;
        }

        if (player.InputEnable)
        {
            fuelUseController.OnPlayerMove();
            TutorialLevelsAnalytic.Instance.AddSteeringEvent(inputType);
        }

        player.OnSwipe(direction);
    }
}
