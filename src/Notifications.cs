/*
 * Schedules weekly local reminders on Android through NotificationsAndroid. Set clears existing
 * notifications, then registers four repeating ones at 17:00 on Wednesday, Friday, Saturday and
 * Sunday, with ids 0 to 3.
 */
using System;
using UnityEngine;

public static class Notifications {

    readonly static int targetHour = 17;
    readonly static string defaultTitle = "Opponents are Waiting";
    readonly static string defaultMessage = "Show Them Who's Boss!";

    public static void Init () {
        NotificationsAndroid.Init();

        NotificationsAndroid.ClearAll(true);
    }

    public static void Set () {
        Init();

        CreateNotificationNextWeekday(DayOfWeek.Wednesday, targetHour, 0);        
        CreateNotificationNextWeekday(DayOfWeek.Friday, targetHour, 1);
        CreateNotificationNextWeekday(DayOfWeek.Saturday, targetHour, 2);
        CreateNotificationNextWeekday(DayOfWeek.Sunday, targetHour, 3);
    }

    static void CreateNotificationNextWeekday(DayOfWeek day, int hour, int id = 0) {
        DateTime target = NearestDay(day, hour);

        // A slot less than four hours away, or one already past today, moves to the following
        // week.
        if ((target - DateTime.Now).TotalHours < 4) {
            target = target.AddDays(7);
        }

        CreateNotification(target, defaultTitle, defaultMessage, id);
    }

    static void CreateNotification(DateTime date, string title, string message, int id = 0) {
        NotificationsAndroid.SetRepeatingNotification(id, date, 604800000L/*7 days*/, "Your Car is Ready to Go!", title, message);
    }


    static DateTime NearestDay(DayOfWeek dayOfWeek, int hour) {
        var currentTime = System.DateTime.Now;
        // Days ahead, from 0 to 6. For example, Thursday (4) to Sunday (0) gives (0 - 4 + 7) % 7 =
        // 3, and a matching day gives today.
        var daysUntilNextDesiredDay = ((int)dayOfWeek - (int)currentTime.DayOfWeek + 7) % 7;
        var nextInstance = currentTime.AddDays(daysUntilNextDesiredDay);
        return new DateTime(nextInstance.Year, nextInstance.Month, nextInstance.Day, hour, 0, 0, 0, nextInstance.Kind);
    } 
}
