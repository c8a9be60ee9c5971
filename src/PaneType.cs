/// <summary>
/// Identifies each menu screen; each Pane carries one in its type field.
/// </summary>
public enum PaneType
{
    Main, CarDetails, ChooseMap, ChooseMode, ChooseChapter, Results, Rewards, Shop, Options, Achievements
}
