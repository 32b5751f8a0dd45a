using UnityEngine;

/// <summary>
/// Sits between the swipe handlers and the player: a swipe reaches the player only while its input
/// is on and the fuel rules allow moves, and it counts as a move for fuel and for the tutorial
/// analytics (a plain swipe also by how far it was off the nearest axis).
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
        if (!player.InputEnable || !fuelUseController.IsMoveAvailable())
        {
            return;
        }

        fuelUseController.OnPlayerMove();
        TutorialLevelsAnalytic.Instance.AddSteeringEvent(inputType);
        if (inputType == InputType.Swipe)
        {
            float offAxis = SwipeHandler.lastSwipeAngle % 90f;
            TutorialLevelsAnalytic.Instance.AddSteeringEvent(Mathf.Min(offAxis, 90f - offAxis));
        }

        player.OnSwipe(direction);
    }
}
