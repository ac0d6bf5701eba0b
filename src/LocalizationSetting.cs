/*
 * Localization asset, lazily loaded from Resources, that indexes every string config by asset name
 * and turns keys into text for the current language. It also picks the UI font. Chinese language
 * settings load the Chinese font name from the Font folder, and all other languages load the
 * English one. OnEnable must fill the lookup before GetString can find anything.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UI.Localization;

[CreateAssetMenu(menuName = "Game Config/Localization Setting")]
public class LocalizationSetting : ScriptableObject
{
    private static LocalizationSetting _Instance;
    public static LocalizationSetting Instance
    {
        get
        {
            // Loaded on first access from a Resources asset named exactly "Localization Setting".
            // It stays null if that asset is absent.
            if(_Instance == null)
                _Instance = Resources.Load<LocalizationSetting>("Localization Setting");
            return _Instance;
        }
    }

    const string LOCALIZATION_LOST = "Error-Localization Lost: ";
    [SerializeField]
    List<LocalizatoinConfig> m_Configs = new List<LocalizatoinConfig>();

    /// <summary> 字串存取 </summary>
    Dictionary<string, LocalizatoinConfig> Dic_Config = new Dictionary<string, LocalizatoinConfig>();

    [SerializeField]
    private string EnglishFont;
    [SerializeField]
    private string ChineseFont;
    private Font nowFont = null;

    public Font LocalizationFont
    {
        get
        {
            // The font is loaded lazily here as well as in Awake, so callers get a font even when
            // Awake has not filled it.
            if (nowFont == null)
                InitFont();
            return nowFont;
        }
    }

    void Awake()
    {
        InitFont();
    }

    void OnEnable()
    {
        m_Configs.ForEach(x => 
        {
            // Configs are keyed by asset name. When two configs share a name, the later one in the
            // list wins.
            Dic_Config[x.name] = x;
        });
    }

    private void InitFont()
    {
        SystemLanguage nowLang = TORVILOR.SettingReader.ScriptableObject.Language;
        if (nowLang == SystemLanguage.ChineseTraditional || nowLang == SystemLanguage.ChineseSimplified ||
            nowLang == SystemLanguage.Chinese)
            nowFont = Resources.Load<Font>("Font/" + ChineseFont);
        else
            nowFont = Resources.Load<Font>("Font/" + EnglishFont);
    }

    /// <summary> 取得目前使用語系的字串內容 </summary>
    public string GetString(string key)
    {
        // The stored config converts to string through its implicit operator, so this returns the
        // text for the current language. A missing key is logged and returned as is, so the key
        // itself is shown.
        if (Dic_Config.ContainsKey(key))
            return Dic_Config[key];
        Debug.LogError(LOCALIZATION_LOST + ": " + key);
        return key;
    }

    public LocalizatoinConfig GetConfig(string txt)
    {
        // Reverse lookup that scans in list order and returns the first config whose Chinese or
        // English text matches exactly, or null.
        foreach (var config in m_Configs)
        {
            if (config.Chinese == txt)
                return config;
            else if (config.English == txt)
                return config;
        }
        return null;
    }

    public void AddConfig(LocalizatoinConfig config)
    {
    }

    public void RemoveConfig(LocalizatoinConfig config)
    {
    }


    public void CheckNullValue()
    {
    }

    [ContextMenu("Sort")]
    private void SortByID()
    {
    }

    [ContextMenu("Load All")]
    public void LoadAll()
    {
        
    }
}
