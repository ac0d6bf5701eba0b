/*
 * Reads named config values, preferring one stored in PlayerPrefs under "rmtcfg_" + key and
 * falling back to defaults from a bundled plist. The defaults table is parsed once on first lookup
 * and kept in a static dictionary. The int and float getters call the string getter and parse its
 * result, returning 0 when no value exists.
 */
using System;
using System.Text;
using System.Collections.Generic;

using UnityEngine;

public class RemoteConfig
{
    private static readonly string localConfigFile = "store/remoteconfig.plist";
    private static readonly string prefPrefix = "rmtcfg_";
    private static readonly string remoteConfigInitKey = "rmtcfg_inited";
    private static Dictionary<string, string> defaultValueDict;

    //检查Config是否被Native成功初始化,默认为0 是未初始化
    public static bool IsInited()
    {
        // Reads the flag as 1 or 0; a missing key counts as not initialized.
        return PlayerPrefs.GetInt(remoteConfigInitKey, 0) == 1;
    }

    private static void ReadLocalConfigInfo()
    {
        // Parses the bundled file only once; later calls reuse the same table.
        if (defaultValueDict != null)
        {
            return;
        }

        defaultValueDict = new Dictionary<string, string>();
        string configFileContent = WJUtils.ReadStreamingAssetsFileAllText(localConfigFile);
        List<object> list = (List<object>)PlistCS.Plist.readPlist(Encoding.UTF8.GetBytes(configFileContent));

        foreach (object item in list)
        {
            Dictionary<string, object> _item = item as Dictionary<string, object>;

            string ConfigId = (string)_item["ConfigId"];
            string DefaultValue = (string)_item["DefaultValue"];
            // Add throws ArgumentException when two entries share a ConfigId.
            defaultValueDict.Add(ConfigId, DefaultValue);
        }
    }

    //获取字符串Key,检查到Value没有初始化良会返回null
    public static string GetRemoteConfigValue(string key)
    {
        if (defaultValueDict == null)
        {
            ReadLocalConfigInfo();
        }

        // Key "speed" is looked up as PlayerPrefs string "rmtcfg_speed".
        string realKey = prefPrefix + key;
        string value = PlayerPrefs.GetString(realKey, string.Empty);
        // An empty stored string counts as absent, so an empty remote value falls back to the
        // default.
        if (value != string.Empty)
        {
            Debug.Log("RemoteConfig Unity - Remote Value Found : [" + key + ", " + value + "]");
            return value;
        }
        else if (defaultValueDict.ContainsKey(key))
        {
            Debug.Log("RemoteConfig Unity - Local Value Found : [" + key + ", " + defaultValueDict[key] + "]");
            return defaultValueDict[key];
        }

        Debug.Log("RemoteConfig Unity - Value Not Found : " + key);
        return null;
    }

    //获取整数Key,检查到Value没有初始化良会返回0
    public static int GetRemoteConfigIntValue(string key)
    {
        Debug.Log("RemoteConfig Unity - Get Remote Config Int Value : " + key);
        string value = GetRemoteConfigValue(key);
        if (value == null)
        {
            return 0;
        }

        // Int32.Parse uses the current culture and throws FormatException on text like "1.5".
        return Int32.Parse(value);
    }

    //获取浮点数Key,检查到Value没有初始化良会返回0
    public static float GetRemoteConfigFloatValue(string key)
    {
        Debug.Log("RemoteConfig Unity - Get Remote Config Float Value + " + key);
        string value = GetRemoteConfigValue(key);
        if (value == null)
        {
            return 0;
        }

        // Parses with the invariant culture, so "0.5" reads the same on every device locale.
        return float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
    }
}
