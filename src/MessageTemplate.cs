/*
 * Fills a fixed table of three notification texts keyed by "group:id" on the first call to Dic or
 * Tem, then looks texts up by joining the given key parts with colons. Tem calls Dic first, so a
 * lookup needs no earlier Dic call.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Fixed table of message texts keyed by "Group:Id" strings, such as the local notifications. It
/// is built on first use in the same way as SoundTemplate.
/// </summary>
public class MessageTemplate
{
    protected static Dictionary<string, MessageTemplate> msData = new Dictionary<string, MessageTemplate>();
    protected static bool msIsInit = false;

    public string key;
    public string Text;

    public static Dictionary<string, MessageTemplate> Dic()
    {
        if (!msIsInit)
        {
            // The flag is set before filling, so later calls return the same dictionary unchanged;
            // adding a key a second time would throw.
            msIsInit = true;
            MessageTemplate messageTemplate = new MessageTemplate();
            messageTemplate.key = "notify:nextday";
            messageTemplate.Text = "New pins are waiting for you. Come back and save the girl!";
            msData.Add(messageTemplate.key, messageTemplate);
            messageTemplate = new MessageTemplate();
            messageTemplate.key = "notify:thirdday";
            messageTemplate.Text = "The girl still needs your help. Pull the right pin!";
            msData.Add(messageTemplate.key, messageTemplate);
            messageTemplate = new MessageTemplate();
            messageTemplate.key = "notify:fourthday";
            messageTemplate.Text = "New levels and exhibits are ready. Play now!";
            msData.Add(messageTemplate.key, messageTemplate);
        }
        return msData;
    }

    public static MessageTemplate Tem(params object[] keys)
    {
        Dic();
        // At least one key part is needed, since an empty call fails on keys[0]; Tem("notify",
        // "nextday") builds "notify:nextday".
        StringBuilder stringBuilder = new StringBuilder(keys[0].ToString());
        for (int i = 1; i < keys.Length; i++)
        {
            stringBuilder.Append(":").Append(keys[i].ToString());
        }
        MessageTemplate result;
        if (msData.TryGetValue(stringBuilder.ToString(), out result))
        {
            return result;
        }
        // A joined key that is not in the table gives null.
        return null;
    }
}
