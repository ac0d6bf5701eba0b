// The CutScene scene's builder: the CutSceneManager, and the main camera with the GrayScreen effect that
// a timeline's gray-screen clip turns on (off until then).
using UnityEngine;

public static partial class Host
{
    static partial void RegisterCutScene()
    {
        Engine.RegisterScene("CutScene", BuildCutScene);
    }

    private static void BuildCutScene()
    {
        new GameObject("CutSceneManager").AddComponent<CutSceneManager>();
        GrayScreen gray = MainCamera().AddComponent<GrayScreen>();
        gray.curShader = Shader.Find("Custom/GrayScreen");
        gray.enabled = false;
    }
}
