/// <summary>
/// Nitro values handed to a race car.
/// </summary>
public struct NitroParams
{
    public int tanks;
}
