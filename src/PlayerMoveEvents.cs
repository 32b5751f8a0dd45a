/// <summary>
/// Two callbacks: one given a PlayerMove and success flag, one argument-free.
/// </summary>
public interface PlayerMoveEvents
{
    void OnPlayerMoveStart(PlayerMove move, bool success);
    void AfterPlayerMove();
}
