/// <summary>
/// Kinds of popup passed to CreatePopup: an info message or a confirmation.
/// </summary>
public enum PopupType
{
    Info, Confirm
}
