// The host's level scenes: every scene without a builder of its own is a level scene (named after its
// LevelConfig asset), and each is built as the one small level of the project's data, the prefab
// Resources/Levels/Scene/Level (GameManager with its level roots and hint steps, the hero, the pins,
// the girl and the main camera), as a scene file would hold it.
using UnityEngine;

public static partial class Host
{
    static partial void RegisterLevelScenes()
    {
        Engine.DefaultSceneBuilder = BuildLevelScene;
    }

    private static void BuildLevelScene(string sceneName)
    {
        GameObject level = Resources.Load<GameObject>("Levels/Scene/Level");
        UnityEngine.Object.Instantiate(level).name = level.name;
    }
}
