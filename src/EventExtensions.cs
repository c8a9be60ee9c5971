namespace EventExtensions
{
    public delegate void EventDelegate();

    /// <summary>
    /// Fires an event that may have no subscribers.
    /// </summary>
    public static class EventExtensions
    {
        public static void Fire(this EventDelegate e)
        {
            if (e != null) e();
        }
    }
}
