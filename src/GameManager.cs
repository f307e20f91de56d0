/// <summary>
/// Lives for the whole session, across scene loads.
/// </summary>
public class GameManager
{
    public static GameManager Instance { get; } = new GameManager();

    public bool Initialized;
}
