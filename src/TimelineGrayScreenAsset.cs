/*
 * Timeline clip that enables the GrayScreen component on the main camera when it starts playing;
 * nothing here disables it again.
 */
using UnityEngine;
using UnityEngine.Playables;

[System.Serializable]
public class TimelineGrayScreenAsset : PlayableAsset {

    public override Playable CreatePlayable(PlayableGraph graph, GameObject go) {

        return ScriptPlayable<TimelineGrayScreenPlayable>.Create(graph);
    }
}

public class TimelineGrayScreenPlayable : PlayableBehaviour {
    public override void OnBehaviourPlay(Playable playable, FrameData info) {
        // Throws if there is no main camera or it lacks GrayScreen.
        Camera.main.gameObject.GetComponent<GrayScreen>().enabled = true;
    }
}
