/// <summary>
/// Imported by UIBonusLevel; the window names themselves are EUIName, in the global namespace.
/// </summary>
namespace UIEnum
{
}
