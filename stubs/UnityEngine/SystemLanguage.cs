// Stand-in for UnityEngine.SystemLanguage (Unity engine): the languages the game names (values as in Unity).
namespace UnityEngine
{
    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        ChineseSimplified = 40,
        ChineseTraditional = 41
    }
}
