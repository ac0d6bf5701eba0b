/// <summary>
/// Why a level was started; its number goes to the "levelStart" analytics event.
/// </summary>
public enum EMTLevelStartType
{
    None = 0,
    MainMenuStart,
    LevelSelect,
    BonusLevelSelect,
    GamePlayReplay,
    GamePlayHintReplay,
    GameOverContinue,
    GameOverWinReplay,
    GameOverHintReplay,
    GameOverFailReplay,
    GameOverFailNoThanks,
    GameOverFailCountDown,
    MuseumNextLevel,
    GameOverContinueBonusLevel,
    GameOverContinueBonuesLevelNo,
}
