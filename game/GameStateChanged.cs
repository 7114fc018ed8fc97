/// <summary>
/// Game event that carries a GameState value, given to its constructor.
/// </summary>
public class GameStateChanged : GameEvent
{
    public GameState State;

    public GameStateChanged(GameState state)
    {
        State = state;
    }
}
