/// <summary>
/// Drivetrain values handed to a race car.
/// </summary>
public struct DrivetrainParams
{
    public float accelTime;
    public float maxSpeed;
}
