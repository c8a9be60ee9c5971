/// <summary>
/// Drivetrain values handed to a race car; nothing in these scripts reads one.
/// </summary>
public struct DrivetrainParams
{
}
