/// <summary>
/// A level is finished when every target under the current level root is unlocked; key targets
/// are the ones the level is about.
/// </summary>
public interface ILevelTarget
{
    bool IsUnlock { get; }
    bool IsLevelKey { get; }
}
