/*
 * Keeps a fixed, lazily built table of store products keyed by name. Each product has an in-app
 * purchase ID, a display price string and a coin amount. Dic fills the shared static dictionary on
 * its first call, and Lis and Tem call it first. Lis then returns the entries whose
 * colon-separated key starts with the given segments, and Tem returns the one entry with an exact
 * key.
 */
using System.Collections.Generic;
using System.Text;

public class StoreTemplate
{
    /// <summary>
    /// Filled only by Dic and returned as the same object on every call.
    /// </summary>
    protected static Dictionary<string, StoreTemplate> msData = new Dictionary<string, StoreTemplate>();
    /// <summary>
    /// Set by the first Dic call so the table is built only once.
    /// </summary>
    protected static bool msIsInit = false;

    public string key;
    public string Icon;
    public string IapId;
    public string productPrice;
    public int GetCoin;

    /// <summary>
    /// Puts a colon after each key and compares the result with each stored key plus a colon, so
    /// matching is by whole segments. Lis("Bundle") finds nothing, since "Bundle299:" does not
    /// start with "Bundle:". With no keys every entry is returned.
    /// </summary>
    public static List<StoreTemplate> Lis(params object[] keys)
    {
        Dic();
        List<StoreTemplate> list = new List<StoreTemplate>();
        string text = string.Empty;
        foreach (object obj in keys)
        {
            text = text + obj.ToString() + ":";
        }
        foreach (KeyValuePair<string, StoreTemplate> item in msData)
        {
            if ((item.Key.ToString() + ":").StartsWith(text))
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    public static Dictionary<string, StoreTemplate> Dic()
    {
        if (!msIsInit)
        {
            // The flag is set before the entries are added. Keys must stay unique, because
            // Dictionary.Add throws on a duplicate and later calls would then return a partial
            // table.
            msIsInit = true;
            StoreTemplate storeTemplate = new StoreTemplate();
            storeTemplate.key = "NoAds";
            storeTemplate.Icon = string.Empty;
            storeTemplate.IapId = "st20200616phonoads";
            // productPrice is a fixed display string, not a number. GetCoin is 0 for every product
            // here.
            storeTemplate.productPrice = "$2.99";
            storeTemplate.GetCoin = 0;
            msData.Add(storeTemplate.key, storeTemplate);
            storeTemplate = new StoreTemplate();
            storeTemplate.key = "Bundle299";
            storeTemplate.Icon = string.Empty;
            storeTemplate.IapId = "st20200924phobundle299";
            storeTemplate.productPrice = "$2.99";
            storeTemplate.GetCoin = 0;
            msData.Add(storeTemplate.key, storeTemplate);
            storeTemplate = new StoreTemplate();
            storeTemplate.key = "Bundle499";
            storeTemplate.Icon = string.Empty;
            storeTemplate.IapId = "st20200924phobundle499";
            storeTemplate.productPrice = "$4.99";
            storeTemplate.GetCoin = 0;
            msData.Add(storeTemplate.key, storeTemplate);
            storeTemplate = new StoreTemplate();
            storeTemplate.key = "AllinOneBundle699";
            storeTemplate.Icon = string.Empty;
            storeTemplate.IapId = "st20201013phoallinonebundle699";
            storeTemplate.productPrice = "$6.99";
            storeTemplate.GetCoin = 0;
            msData.Add(storeTemplate.key, storeTemplate);
            storeTemplate = new StoreTemplate();
            storeTemplate.key = "AllinOneBundle499";
            storeTemplate.Icon = string.Empty;
            storeTemplate.IapId = "st20201014phoallinonebundle499";
            storeTemplate.productPrice = "$4.99";
            storeTemplate.GetCoin = 0;
            msData.Add(storeTemplate.key, storeTemplate);
        }
        return msData;
    }

    /// <summary>
    /// keys must contain at least one element. Tem("NoAds") looks up "NoAds", and an unknown key
    /// returns null instead of throwing.
    /// </summary>
    public static StoreTemplate Tem(params object[] keys)
    {
        Dic();
        StringBuilder stringBuilder = new StringBuilder(keys[0].ToString());
        if (keys.Length > 1)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                stringBuilder.Append(":").Append(keys[i].ToString());
            }
        }
        StoreTemplate result;
        if (msData.TryGetValue(stringBuilder.ToString(), out result))
        {
            return result;
        }
        return null;
    }
}
