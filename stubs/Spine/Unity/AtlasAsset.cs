// Stand-in for Spine.Unity.AtlasAsset (spine-unity 3.6/3.7): a Spine atlas in Unity; here only its
// materials (one per atlas page).
namespace Spine.Unity
{
    public class AtlasAsset : UnityEngine.ScriptableObject
    {
        public UnityEngine.Material[] materials = new UnityEngine.Material[0];
    }
}
