/*
 * Plays a Timeline cut scene in a scene of its own. PlayCutScenes keeps the prefab name and finish
 * callback in static fields, which survive the load of the CutScene scene. Start in that scene
 * then instantiates the prefab from Resources, applies the background-mute setting to audio tracks
 * and plays it. OnTimelineOver reports the end and returns control through the stored callback, or
 * opens the preloading window when none was given.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using UnityEngine.Timeline;


public class CutSceneManager : MonoBehaviour {

	public static CutSceneManager Instance {
		get; private set;
	}

	public enum ECutScenesType {
		None = 0,
		Opening = 1,

	}

	static string onloadedPlay;
	static Action OnPlayOver;

	private void Awake() {
		Instance = this;
	}

	PlayableDirector m_Director;
	private void Start() {
		// Null when the scene was entered without PlayCutScenes, so nothing is played.
		if (onloadedPlay == null) {
			return;
		}
		
		var g = Instantiate(Resources.Load<GameObject>("Timeline/" + onloadedPlay));
		m_Director = g.GetComponentInChildren<PlayableDirector>();
		// Stopping first lets the audio track mute state be set before playback begins.
		m_Director.Stop();

		var timelineAsset = m_Director.playableAsset as TimelineAsset;
		foreach (var output in timelineAsset.GetOutputTracks()) {
			if (output.name.Contains("Audio Track")) {
				output.muted = PlayerPrefs.GetInt("isSound2DMuteBackground", 0) == 1;
			}
		}

		m_Director.Play();

		RenveVanHelper.Track("story", 0, onloadedPlay);
	}

    private void Update()
    {
        
    }

    public static void SetCutScenesPlayed(ECutScenesType type)
    {
        // The key uses the enum name, as in CutScenes_Opening.
        PlayerPrefs.SetInt("CutScenes_" + type, 1);
        PlayerPrefs.Save();
    }

    public static bool GetCutScenesPlayed(ECutScenesType type)
    {
        return PlayerPrefs.GetInt("CutScenes_" + type, 0) == 1;
    }

    public static void PlayCutScenes(string _prefab, Action _onPlayOver  )
	{
		onloadedPlay = _prefab;
		OnPlayOver = _onPlayOver;
		SceneManager.LoadScene("CutScene"); 
	}

	public void TrackEndMT(bool skip=false) {
		// Tracking stages are 0 for start, 1 for finished and 2 for skipped.
		RenveVanHelper.Track("story", skip ? 2 : 1, onloadedPlay);
	}

	public void OnTimelineOver(bool skip) {
		TrackEndMT(skip);
		if (OnPlayOver != null) {
			OnPlayOver();
		} else if (UIManager.Instance != null) {
			UIManager.Instance.OpenWindow<UIPreloading>(EUIName.Preloading, null);
		}
	}
}
