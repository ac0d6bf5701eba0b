// Stand-in for Common (company SDK facade: sound, ads, build flags). Sound plays nothing: a key is looked up in
// the game's SoundTemplate, kept as the last one asked for, and listed as played unless WJSound2D mutes it.
// LastSoundEffect, LastBackground and PlayedSounds are the stand-in's own, for the host and the tests.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Common
{
    public enum AdsPosition
    {
        Bottom = 1
    }

    // Stand-in state for the host and tests (not vendor API).
    public static string LastSoundEffect { get; private set; }
    public static string LastBackground { get; private set; }
    public static readonly List<string> PlayedSounds = new List<string>();

    private static bool s_TableSearched;
    private static MethodInfo s_TemplateLookup;

    // The audit build is chosen by the setting GAME_AUDIT=1 (the stand-in's own, as GAME_GDPR is); else the normal build.
    public static bool IsAuditPackage()
    {
        return Environment.GetEnvironmentVariable("GAME_AUDIT") == "1";
    }

    public static void PlaySoundEffect(string key)
    {
        if (!IsKnownSound(key))
        {
            return;
        }
        LastSoundEffect = key;
        if (!WJSound2D.EffectsMuted)
        {
            PlayedSounds.Add(key);
        }
    }

    public static void PlayBackground(string key)
    {
        if (!IsKnownSound(key))
        {
            return;
        }
        LastBackground = key;
        WJSound2D.BgAudioSource.mute = WJSound2D.BackgroundMuted;
        if (!WJSound2D.BackgroundMuted)
        {
            PlayedSounds.Add(key);
        }
    }

    public static void ShowBanner(AdsPosition pos)
    {
        WJUtils.ShowBanner("ShowBanner " + pos);
    }

    public static void ShowInterstitial()
    {
        WJUtils.ShowInterstitial();
    }

    // Looks the key up with the game's SoundTemplate.Tem(params object[]) (Game assembly, reached by reflection).
    // Without the table (no Game assembly loaded) every key counts as known.
    private static bool IsKnownSound(string key)
    {
        if (!s_TableSearched)
        {
            s_TableSearched = true;
            Type table = Type.GetType("SoundTemplate, Game");
            if (table != null)
            {
                s_TemplateLookup = table.GetMethod("Tem", BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(object[]) }, null);
            }
        }
        if (s_TemplateLookup == null)
        {
            return key != null;
        }
        object found = key == null ? null : s_TemplateLookup.Invoke(null, new object[] { new object[] { key } });
        if (found == null)
        {
            Debug.LogWarning("Common: unknown sound key " + key);
            return false;
        }
        return true;
    }
}
