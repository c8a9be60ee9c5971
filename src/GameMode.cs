/// <summary>
/// Race is the free first mode.
/// </summary>
public enum GameMode
{
    Race, Duel, Checkpoints, Elimination
}
