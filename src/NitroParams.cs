/// <summary>
/// Nitro values handed to a race car.
/// </summary>
public struct NitroParams
{
    public float maxSpeed;
    public int tanks;
}
