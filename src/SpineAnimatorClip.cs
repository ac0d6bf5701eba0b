/*
 * Clip asset whose template carries the trigger name and is used to create each clip's playable.
 */
using UnityEngine;
using UnityEngine.Playables;

[System.Serializable]
public class SpineAnimatorClip : PlayableAsset {
    public SpineAnimatorBehaviour template = new SpineAnimatorBehaviour ();

    public override Playable CreatePlayable (PlayableGraph graph, GameObject owner) {
        return ScriptPlayable<SpineAnimatorBehaviour>.Create (graph, template);
    }
}
