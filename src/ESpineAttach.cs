/// <summary>
/// What a worn item does for the hero, as bit flags: a mask makes gas harmless, a weapon kills.
/// </summary>
[System.Flags]
public enum ESpineAttach
{
    None = 0,
    Mask = 1,
    Weapon = 2,
}
