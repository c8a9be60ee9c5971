/// <summary>
/// Identifies the source of a reset as either Track or Watcher.
/// </summary>
public enum ResetSourceID
{
    Track, Watcher
}
