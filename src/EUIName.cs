/// <summary>
/// The windows that UIManager opens: each member's name is the name of its prefab under
/// Resources/UI. None (0) is no window, the default of a serialized field.
/// </summary>
public enum EUIName
{
    None = 0,
    BonusLevel,
    Certification,
    FloatingTips,
    GameOver,
    GamePause,
    GamePlay,
    GDPR,
    GDPRTips,
    LaunchLoading,
    Level,
    MainMenu,
    MessageBox,
    Museum,
    MuseumInterview,
    MuseumRandom,
    MuseumTourist,
    NetWarning,
    NewAward,
    Preloading,
    SaleBundle,
    Setting,
    Shop,
    Skin,
    SkinUnlock,
    SlotMachine,
    Test,
}
