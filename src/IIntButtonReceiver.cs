/// <summary>
/// Told which id a RollerIntButton carries when it is tapped.
/// </summary>
public interface IIntButtonReceiver
{
    void ButtonPressed(int id);
}
