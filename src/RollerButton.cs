using UnityEngine;

/// <summary>
/// A touchable that sits on a scrolling list; its subclasses add what a tap does.
/// </summary>
public class RollerButton : Touchable
{
}
