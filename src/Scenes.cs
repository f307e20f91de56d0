/// <summary>
/// Each member's name is a scene's name.
/// </summary>
public enum Scenes
{
    MainMenu,
    Gameplay
}
