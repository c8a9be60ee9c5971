/// <summary>
/// Saved as int: keep the numbers.
/// </summary>
public enum CameraFollowMode
{
    Normal = 0,
    Far = 1
}
