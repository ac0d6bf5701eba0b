// Stand-in for WJSound2D (company SDK 2D sound player): the mute flags, kept in PlayerPrefs under the SDK's
// keys (isSound2DMute, isSound2DMuteBackground, isSound2DMuteSoundEffect), and the background AudioSource.
using UnityEngine;

public static class WJSound2D
{
    private const string KeyMute = "isSound2DMute";
    private const string KeyMuteBackground = "isSound2DMuteBackground";
    private const string KeyMuteSoundEffect = "isSound2DMuteSoundEffect";

    private static AudioSource s_BgAudioSource;

    public static bool Mute
    {
        get { return PlayerPrefs.GetInt(KeyMute, 0) == 1; }
        set
        {
            SetFlag(KeyMute, value);
            UpdateBackgroundMute();
        }
    }

    public static bool MuteBackground
    {
        get { return PlayerPrefs.GetInt(KeyMuteBackground, 0) == 1; }
        set
        {
            SetFlag(KeyMuteBackground, value);
            UpdateBackgroundMute();
        }
    }

    public static bool MuteSoundEffect
    {
        get { return PlayerPrefs.GetInt(KeyMuteSoundEffect, 0) == 1; }
        set { SetFlag(KeyMuteSoundEffect, value); }
    }

    // The background player: an AudioSource on a hidden object kept across scene loads, made on first use.
    public static AudioSource BgAudioSource
    {
        get
        {
            if (s_BgAudioSource == null)
            {
                GameObject go = new GameObject("WJSound2D");
                go.hideFlags = HideFlags.HideAndDontSave;
                Object.DontDestroyOnLoad(go);
                s_BgAudioSource = go.AddComponent<AudioSource>();
                s_BgAudioSource.mute = Mute || MuteBackground;
            }
            return s_BgAudioSource;
        }
    }

    // Nothing plays, so there is nothing to stop.
    public static void StopAllEffect()
    {
    }

    internal static bool EffectsMuted
    {
        get { return Mute || MuteSoundEffect; }
    }

    internal static bool BackgroundMuted
    {
        get { return Mute || MuteBackground; }
    }

    private static void SetFlag(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
        PlayerPrefs.Save();
    }

    private static void UpdateBackgroundMute()
    {
        if (s_BgAudioSource != null)
        {
            s_BgAudioSource.mute = BackgroundMuted;
        }
    }
}
