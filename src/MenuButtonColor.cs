/// <summary>
/// Colours of the menu's long button sprites, as SpriteManager keys them.
/// </summary>
public enum MenuButtonColor
{
    Blue
}
