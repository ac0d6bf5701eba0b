/*
 * Empty MonoBehaviour marker in LevelTool, with no fields or behaviour of its own.
 */
namespace LevelTool
{
    public class LevelBorder : UnityEngine.MonoBehaviour
    {
    }
}
