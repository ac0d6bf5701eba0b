// Test helper: builds an arrangement of objects from JSON text in the engine stand-in's resource loader
// format (see stubs/UnityEngine/ResourceLoader.cs), as a prefab asset; Object.Instantiate makes the live
// copy.
namespace UnityEngine
{
    public static class PrefabDriver
    {
        /// <summary>A prefab asset (in no scene, sent no messages) built from the JSON text of one object tree.</summary>
        public static GameObject FromJson(string json)
        {
            return ResourceLoader.PrefabFromJson(json);
        }
    }
}
