/// <summary>
/// Names the five car models; Car1 has the underlying value 0.
/// </summary>
public enum CarModel
{
    Car1, Car2, Car3, Car4, Car5
}
