// Not Unity API: the stand-in call through which the tests build an arrangement of objects from JSON text
// in the resource loader's format (see ResourceLoader.cs), as a prefab asset; Object.Instantiate makes
// the live copy. Nothing in src/ calls it.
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
