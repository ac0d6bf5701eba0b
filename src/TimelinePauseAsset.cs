/*
 * Timeline clip that pauses its director and opens a UI window. CreatePlayable resolves the
 * exposed director and gives it, with the chosen window name, to the playable. When the clip
 * starts, the playable sets the root speed to 0 and, for BonusLevel, opens UIBonusLevel with that
 * director.
 */
using UnityEngine;
using UnityEngine.Playables;

[System.Serializable]
public class TimelinePauseAsset : PlayableAsset {
	public ExposedReference<PlayableDirector> directorReference;
	public EUIName OpenUI;

	public override Playable CreatePlayable (PlayableGraph graph, GameObject go) {
		
		var playable = ScriptPlayable<TimelinePausePlayable>.Create(graph);
		PlayableDirector director = directorReference.Resolve (graph.GetResolver ());
		// If the reference does not resolve, neither field is set, so nothing pauses and openUI
		// keeps its default value.
		if(director != null)
			playable.GetBehaviour().Initialize(director, OpenUI);
		return playable;
	}
}

public class TimelinePausePlayable : PlayableBehaviour {

	PlayableDirector director;
    EUIName openUI;

    public void Initialize(PlayableDirector d, EUIName u){
        director = d;
        openUI = u;
    }
	
	public override void OnBehaviourPlay (Playable playable, FrameData info) {
		base.OnBehaviourPlay (playable, info);
		if(director)
			director.playableGraph.GetRootPlayable(0).SetSpeed(0);

		switch(openUI){
			case EUIName.BonusLevel:
			if(UIManager.Instance != null){
				UIManager.Instance.OpenWindow<UIBonusLevel>(EUIName.BonusLevel,(win)=>{
					win.Open(director);
					});
			}
			break;
			// Any window name other than BonusLevel reaches this assertion.
			default: In.Assert(false);break;
		}
	}
}
