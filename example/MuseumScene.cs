// The MuseumScene builder: the root objects the museum's code looks up, as the engine scene holds them:
// the main camera, `CameraPoints` with its two stops, the MuseumSceneManager (its chapter prefabs under
// Resources/Museum, the entrance hall first; the interview root with its Dialog; the tourist show root
// with its CameraPoint and Dialog), the MuseumController drag surface and the CommonSceneManager.
using UnityEngine;

public static partial class Host
{
    static partial void RegisterMuseumScene()
    {
        Engine.RegisterScene("MuseumScene", BuildMuseumScene);
    }

    private static void BuildMuseumScene()
    {
        MainCamera();
        GameObject points = new GameObject("CameraPoints");
        Point(points, "Stop0", new Vector3(0f, 0f, -10f));
        Point(points, "Stop1", new Vector3(20f, 0f, -10f));

        GameObject manager = new GameObject("MuseumSceneManager");
        GameObject interview = Point(manager, "InterviewRoot", Vector3.zero);
        Point(interview, "Dialog", new Vector3(0f, 3f, 0f));
        interview.SetActive(false);
        GameObject tourist = Point(manager, "TouristShowRoot", new Vector3(-12f, 0f, 0f));
        Point(tourist, "CameraPoint", new Vector3(0f, 0f, -10f));
        Point(tourist, "Dialog", new Vector3(0f, 3f, 0f));
        tourist.SetActive(false);
        MuseumSceneManager museum = manager.AddComponent<MuseumSceneManager>();
        museum.ChapterName = new[] { "Hall", "Chapter1", "Chapter2" };
        museum.InterviewRoot = interview;
        museum.TouristShowRoot = tourist;

        new GameObject("MuseumController").AddComponent<MuseumController>();
        new GameObject("CommonSceneManager").AddComponent<CommonSceneManager>();
    }

    private static GameObject Point(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject point = new GameObject(name);
        point.transform.SetParent(parent.transform);
        point.transform.localPosition = localPosition;
        return point;
    }
}
