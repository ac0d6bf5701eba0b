/// <summary>
/// What follows a level on its first clear (LevelConfig.PopWinType).
/// </summary>
public enum ELevelPopWin
{
    None = 0,
    SlotMachine,
    MuseumRandom,
    SaleBundle,
    Interview,
    BonusLevel,
    Tourist,
}
