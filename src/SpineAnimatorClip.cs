using UnityEngine;
using UnityEngine.Playables;

[System.Serializable]
public class SpineAnimatorClip : PlayableAsset {
    public SpineAnimatorBehaviour template = new SpineAnimatorBehaviour ();

    public override Playable CreatePlayable (PlayableGraph graph, GameObject owner) {
        // Create clones the template, so each clip instance gets its own behaviour.
        var playable = ScriptPlayable<SpineAnimatorBehaviour>.Create (graph, template);
		return playable;
    }
}
