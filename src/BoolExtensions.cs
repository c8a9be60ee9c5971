/// <summary>
/// Writes a bool as 1 or 0 in save strings.
/// </summary>
public static class BoolExtensions {

    public static int ToBit(this bool value) {
        return value ? 1 : 0;
    }
}
