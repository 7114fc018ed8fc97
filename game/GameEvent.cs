/// <summary>
/// Base type for game events; it holds no data of its own.
/// </summary>
public class GameEvent
{
    public GameEvent()
    {
    }
}
