/// <summary>
/// How a level ended, for the "levelEnd" analytics event. UIGameOver sends 1 for a win and 0 for
/// a loss in the same slot, so those two numbers stay free here.
/// </summary>
public enum EMTLevelEndType
{
    Replay = 2,
    Hint,
    Skip,
}
