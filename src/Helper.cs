/// <summary>
/// Small number and text helpers.
/// </summary>
public static class Helper {

    public static int NthPowerOfTwo(int n) {
        return 1 << n;
    }

    /// <summary>
    /// 1 gives "1st", 2 "2nd", 3 "3rd", 11 "11th", 22 "22nd".
    /// </summary>
    public static string IntToOrdinal(int number) {
        int lastTwo = number % 100;
        if (lastTwo >= 11 && lastTwo <= 13)
            return number + "th";

        switch (number % 10) {
            case 1: return number + "st";
            case 2: return number + "nd";
            case 3: return number + "rd";
            default: return number + "th";
        }
    }

    /// <summary>
    /// "m:ss", or "h:mm:ss" from an hour; negative counts as 0.
    /// </summary>
    public static string SecondsToTimeString(int seconds) {
        if (seconds < 0)
            seconds = 0;
        int hours = seconds / 3600;
        int minutes = seconds / 60 % 60;
        if (hours > 0)
            return string.Format("{0}:{1:00}:{2:00}", hours, minutes, seconds % 60);
        return string.Format("{0}:{1:00}", minutes, seconds % 60);
    }
}
