/*
 * Timeline clip that, when it starts playing, reports to CutSceneManager that the timeline is
 * over, passing false; with no manager instance, it does nothing.
 */
using UnityEngine;
using UnityEngine.Playables;

public class TimelineOverAsset : PlayableAsset {

	public override Playable CreatePlayable (PlayableGraph graph, GameObject go) {

		return ScriptPlayable<TimelineOverPlayable>.Create(graph);
	}
}

public class TimelineOverPlayable : PlayableBehaviour {
    public override void OnBehaviourPlay (Playable playable, FrameData info) {
        base.OnBehaviourPlay (playable, info);
		if(CutSceneManager.Instance != null)
			CutSceneManager.Instance.OnTimelineOver(false);
	}
}
