/// <summary>
/// The kind of an award (AwardConfig.AwardType).
/// </summary>
public enum EAwarType
{
}
