/// <summary>
/// Receives the Back key through EscapeButtonHandler.
/// </summary>
public interface IEscapeBackable
{
    void EscapeButtonAction();
}
