/*
 * On Awake, mutes the object's AudioSource when the saved "isSound2DMuteSoundEffect" preference is
 * 1, and unmutes it otherwise.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlaySoundSource : MonoBehaviour 
{
    private AudioSource m_Source;
	// Use this for initialization
	void Awake () 
    {
        m_Source = GetComponent<AudioSource>();
        if(m_Source != null)
        {
			m_Source.mute = PlayerPrefs.GetInt("isSound2DMuteSoundEffect", 0) == 1;
        }
	}
}
