/*
 * Keeps the player's skins, the selected and shown skin and an unlock progress value. They are
 * stored as JSON under one PlayerPrefs key, loaded in Awake and saved after most changes. The
 * default skin from SkinSetting counts as owned without being in the list. OnUseSkinChange is
 * raised after a new skin is selected and saved.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SkinOwn
{
    public int ShowIndex;
    public int ProgressValue;
    public string UseSkin;

    public List<string> Own = new List<string>();

    public SkinOwn()
    {
        // A fresh record needs SkinSetting.Instance to exist and starts on its default skin.
        UseSkin = SkinSetting.Instance.DefaultSkin.Key;
        ProgressValue = 0;
        ShowIndex = 0;
    }
}

public class SkinManager : MonoBehaviour
{
    public static SkinManager Instance
    {
        get;
        private set;
    }

    public int ShowIndexValue
    {
        get
        {
            return m_SkinOwn.ShowIndex;
        }
    }

    const string DATE_KEY = "PlayerSkinData";

    private SkinOwn m_SkinOwn;
    public System.Action OnUseSkinChange;

    public int CurrentProgressValue
    {
        get
        {
            return m_SkinOwn.ProgressValue;
        }
    }
    
    public string UseSkin
    {
        get
        {
            return m_SkinOwn.UseSkin;
        }
    }

    bool _IsNewUnlock;
    public bool IsNewUnlock
	{
		get
		{
            // Read-once flag: the first read after AddSkin returns true and clears it; it is not
            // saved.
            if(_IsNewUnlock)
			{
                _IsNewUnlock = false;
                return true;
			}
            else
			{
                return false;
			}
		}
	}

    void Awake()
    {
        Instance = this;
        Load();
    }

    //===========================
    public void Load()
    {
        string data = PlayerPrefs.GetString(DATE_KEY, string.Empty);
        if(string.IsNullOrEmpty(data))
		{
			m_SkinOwn = new SkinOwn();
		}
		else
		{
            m_SkinOwn = JsonUtility.FromJson<SkinOwn>(data);
		}
    }
    public void Save()
    {
        string data = JsonUtility.ToJson(m_SkinOwn);
        PlayerPrefs.SetString(DATE_KEY, data);
        PlayerPrefs.Save();
    }

    //===========================
    public void ResetSkinProgress()
    {
        // Does not save by itself; AddProgress saves right after calling it.
        m_SkinOwn.ProgressValue = 0;
    }

    //===========================
    public int AddProgress(int value)
    {
        // The clamped value is returned before the reset: 90 + 20 returns 100 but stores 0.
        int result = m_SkinOwn.ProgressValue = Mathf.Clamp(m_SkinOwn.ProgressValue + value, 0, 100);
        if (m_SkinOwn.ProgressValue >= 100)
            ResetSkinProgress();
        
        Save();
        return result;
    }
    
    //===========================
    public void AddSkin(string key)
    {
        if (m_SkinOwn.Own.Contains(key))
        {
            return;
        }

        m_SkinOwn.Own.Add(key);
        _IsNewUnlock = true;
        Save();
    }

    //===========================
    public void SetShowSkinIndex(int index)
    {
        // Indexes past the end of Skins wrap to 0; only the upper bound is checked.
        if (index >= SkinSetting.Instance.Skins.Length)
            m_SkinOwn.ShowIndex = 0;
        else
            m_SkinOwn.ShowIndex = index;
        Save();
    }

    //===========================
    public bool CheckSkinOwn(string key)
    {
        return m_SkinOwn.Own.Contains(key) || SkinSetting.Instance.DefaultSkin != null && key == SkinSetting.Instance.DefaultSkin.Key;
    }

    //===========================
    public int GetOwnSkinCount()
    {
        // The extra 1 counts the default skin, which Own does not hold.
        return m_SkinOwn.Own.Count + 1;
    }

    //===========================
    public void SetUseSkin(string key)
    {
        // The key is not checked against owned skins here.
        m_SkinOwn.UseSkin = key;
        Save();

        if(OnUseSkinChange != null)
		{
            OnUseSkinChange();
		}
    }
}
