/// <summary>
/// Immutable record of one move attempt: source and target fields, the swipe direction, and the
/// direction of the move before it. A failed move uses the same field for source and target.
/// </summary>
public class PlayerMove
{
	private VisualField from;

	private VisualField to;

	private SwipeDirection moveDirection;

	private SwipeDirection previousDirection;

	public VisualField From
	{
		get
		{
			return from;
		}
	}

	public VisualField To
	{
		get
		{
			return to;
		}
	}

	public SwipeDirection MoveDirection
	{
		get
		{
			return moveDirection;
		}
	}

	public SwipeDirection PreviousDirection
	{
		get
		{
			return previousDirection;
		}
	}

	public PlayerMove(VisualField from, VisualField to, SwipeDirection moveDirection, SwipeDirection previousDirection)
	{
		this.from = from;
		this.to = to;
		this.moveDirection = moveDirection;
		this.previousDirection = previousDirection;
	}
}
