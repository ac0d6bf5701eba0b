/*
 * Keeps a fixed, lazily built table of sound-effect settings keyed by colon-separated strings such
 * as "Common:button". Each entry names a clip and gives its delay, looping flag, volume and two
 * mutex IDs. Dic fills the shared static dictionary on its first call and returns it, and Lis and
 * Tem call Dic first, so any of them can be used first. Lis returns every entry under a key
 * prefix, and Tem returns the one entry with an exact key, or null.
 */
using System.Collections.Generic;
using System.Text;

public class SoundTemplate
{
    /// <summary>
    /// Shared by all callers and filled only by Dic. This class never removes or replaces an entry.
    /// </summary>
    protected static Dictionary<string, SoundTemplate> msData = new Dictionary<string, SoundTemplate>();
    /// <summary>
    /// Set by the first Dic call so the table is built only once.
    /// </summary>
    protected static bool msIsInit = false;

    /// <summary>
    /// Same string as the dictionary key the template is stored under.
    /// </summary>
    public string key;
    /// <summary>
    /// In this table it is either empty or equal to the entry's own key.
    /// </summary>
    public string MutexSoundID;
    /// <summary>
    /// Empty for every entry in this table.
    /// </summary>
    public string MutexAndStopSoundID;
    /// <summary>
    /// Clip name. For most entries it equals the last segment of the key, but Common:story1_1 and
    /// Common:story1_3 use die_fire and player_win.
    /// </summary>
    public string Name;
    /// <summary>
    /// Zero for every entry except Common:chiiiii, which has 0.5.
    /// </summary>
    public float Delay;
    /// <summary>
    /// True only for Common:bg.
    /// </summary>
    public bool IsLoop;
    /// <summary>
    /// 1 for most entries. Common:bg has 0.5, Common:goldfly has 0.3 and Common:plug1 has 2.
    /// </summary>
    public float Volume;

    /// <summary>
    /// Builds a prefix by putting a colon after each key, then compares it with each stored key
    /// plus a colon, so only whole segments match. Lis("Common") gives "Common:", which
    /// "Common:button:" starts with, so every entry here is returned. Lis("Com") gives "Com:",
    /// which matches nothing. With no keys the prefix is empty and all entries are returned.
    /// </summary>
    public static List<SoundTemplate> Lis(params object[] keys)
    {
        // Makes sure the table is built before it is scanned.
        Dic();
        List<SoundTemplate> list = new List<SoundTemplate>();
        string text = string.Empty;
        foreach (object obj in keys)
        {
            text = text + obj.ToString() + ":";
        }
        foreach (KeyValuePair<string, SoundTemplate> item in msData)
        {
            // Appending the colon stops a partial last segment from matching. Lis("Common",
            // "button") gives "Common:button:", which matches Common:button but would not match a
            // key such as Common:buttonX.
            if ((item.Key.ToString() + ":").StartsWith(text))
            {
                list.Add(item.Value);
            }
        }
        return list;
    }

    /// <summary>
    /// Fills msData once, in the order written, and returns the same dictionary object on every
    /// call, so all callers share one table.
    /// </summary>
    public static Dictionary<string, SoundTemplate> Dic()
    {
        if (!msIsInit)
        {
            // The flag is set before the entries are added. Every key below must be unique:
            // Dictionary.Add throws on a duplicate, and later calls would then see only the
            // entries added before it.
            msIsInit = true;
            // One variable is reused and a new instance is made for each entry. Each block sets
            // all seven fields before adding, so no field is left at its default.
            SoundTemplate soundTemplate = new SoundTemplate();
            // ButtonSoundEffect plays this key for its normal button type.
            soundTemplate.key = "Common:button";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "button";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            // Add, not the indexer, so a repeated key fails at once instead of quietly replacing
            // the earlier entry.
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            // The only looping entry, and it plays at half volume.
            soundTemplate.key = "Common:bg";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "bg";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = true;
            soundTemplate.Volume = 0.5f;
            msData.Add(soundTemplate.key, soundTemplate);
            // win, fail and most blocks after this one use the same settings as button: no mutex,
            // no delay, no loop, volume 1.
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:win";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "win";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:fail";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "fail";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:plug1";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "plug1";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            // Volume 2 is the highest in the table. Every other entry uses 1 or less.
            soundTemplate.Volume = 2f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:plug2";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "plug2";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:water";
            // The first entry whose MutexSoundID is its own key. The same is done for lava, stone,
            // treasure, electric, chiiiii, bubble, walk, kuangche, MCdie1, MCdie2, MCdie3, Mcgold,
            // get and stonehit.
            soundTemplate.MutexSoundID = "Common:water";
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "water";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:lava";
            soundTemplate.MutexSoundID = "Common:lava";
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "lava";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:stone";
            soundTemplate.MutexSoundID = "Common:stone";
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "stone";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:treasure";
            soundTemplate.MutexSoundID = "Common:treasure";
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "treasure";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:story1_1";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            // The key does not name the clip here: Tem("Common", "story1_1") returns a template
            // whose Name is die_fire.
            soundTemplate.Name = "die_fire";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:electric";
            soundTemplate.MutexSoundID = "Common:electric";
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "electric";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:story1_3";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            // In the same way, Common:story1_3 maps to the clip player_win.
            soundTemplate.Name = "player_win";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:chiiiii";
            soundTemplate.MutexSoundID = "Common:chiiiii";
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "chiiiii";
            // The only entry with a non-zero Delay, 0.5. It is also one of the entries whose
            // MutexSoundID is its own key.
            soundTemplate.Delay = 0.5f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:bubble";
            soundTemplate.MutexSoundID = "Common:bubble";
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "bubble";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:extinguisher";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "extinguisher";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:dogeat";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "dogeat";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:dogattack";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "dogattack";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:walk";
            soundTemplate.MutexSoundID = "Common:walk";
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "walk";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:thief";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "thief";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:zzz";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "zzz";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            // Keys use the dictionary's default comparer, so case matters: Tem("Common", "Grrrr")
            // finds this entry and Tem("Common", "grrrr") returns null. UFO and SlotMachine below
            // must also be written with their capitals.
            soundTemplate.key = "Common:Grrrr";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "Grrrr";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:eat";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "eat";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:timetravel";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "timetravel";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:snap";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "snap";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:threw";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "threw";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:ambulance";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "ambulance";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:UFO";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "UFO";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:arrow";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "arrow";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:batA";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "batA";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:sword";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "sword";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:underattack";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "underattack";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            // One of the entries whose MutexSoundID is its own key, like water.
            soundTemplate.key = "Common:kuangche";
            soundTemplate.MutexSoundID = "Common:kuangche";
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "kuangche";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:onfire";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "onfire";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:suck";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "suck";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:magic";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "magic";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:stonedoor";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "stonedoor";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:dropwater";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "dropwater";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:howl";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "howl";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:warning";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "warning";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:opendoor";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "opendoor";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:zombieA";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "zombieA";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:MCdie1";
            // MCdie1, MCdie2 and MCdie3 each use their own key as MutexSoundID, not a shared ID.
            soundTemplate.MutexSoundID = "Common:MCdie1";
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "MCdie1";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:MCdie2";
            soundTemplate.MutexSoundID = "Common:MCdie2";
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "MCdie2";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:MCdie3";
            soundTemplate.MutexSoundID = "Common:MCdie3";
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "MCdie3";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            // Spelled with a lower-case c, unlike the MCdie keys, so a lookup for "Common:MCgold"
            // returns null.
            soundTemplate.key = "Common:Mcgold";
            soundTemplate.MutexSoundID = "Common:Mcgold";
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "Mcgold";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:wipe";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "wipe";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:knightD";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "knightD";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:vampireA";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "vampireA";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:takeoff";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "takeoff";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:get";
            soundTemplate.MutexSoundID = "Common:get";
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "get";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            // A separate key from Common:stone. Lis("Common", "stone") returns only Common:stone,
            // because matching is by whole segment.
            soundTemplate.key = "Common:stonehit";
            soundTemplate.MutexSoundID = "Common:stonehit";
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "stonehit";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:hintbulb";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "hintbulb";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            // Likewise kept apart from Common:thief in Lis matching.
            soundTemplate.key = "Common:thiefdie";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "thiefdie";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:autodoor";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "autodoor";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:goldfly";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "goldfly";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            // The quietest entry, at volume 0.3.
            soundTemplate.Volume = 0.3f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:boom";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "boom";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:car";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "car";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:alienAttack";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "alienAttack";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:drill";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "drill";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:slideplug";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "slideplug";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:lightsaber";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "lightsaber";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:beastTrap";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "beastTrap";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:beastAttack";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "beastAttack";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:beastDie";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "beastDie";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:SlotMachine";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "SlotMachine";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            // Big and Small are separate keys, and Lis("Common", "rewardGet") returns neither,
            // because the whole segment "rewardGet_Big" would have to be given.
            soundTemplate.key = "Common:rewardGet_Big";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "rewardGet_Big";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            soundTemplate.key = "Common:rewardGet_Small";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "rewardGet_Small";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
            soundTemplate = new SoundTemplate();
            // The last entry. Another block added here is only picked up by a table that has not
            // yet been built, because the flag stops any rebuild.
            soundTemplate.key = "Common:ironCageClose";
            soundTemplate.MutexSoundID = string.Empty;
            soundTemplate.MutexAndStopSoundID = string.Empty;
            soundTemplate.Name = "ironCageClose";
            soundTemplate.Delay = 0f;
            soundTemplate.IsLoop = false;
            soundTemplate.Volume = 1f;
            msData.Add(soundTemplate.key, soundTemplate);
        }
        // Returned on every call, so Lis, Tem and outside callers all see this one table.
        return msData;
    }

    /// <summary>
    /// Joins all keys with colons and looks up that exact string: Tem("Common", "water") looks up
    /// "Common:water". Tem("Common:water") finds the same entry, because a key that already holds
    /// colons is used as written. keys must contain at least one element or keys[0] throws, and an
    /// unknown key returns null.
    /// </summary>
    public static SoundTemplate Tem(params object[] keys)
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
        SoundTemplate result;
        if (msData.TryGetValue(stringBuilder.ToString(), out result))
        {
            return result;
        }
        return null;
    }
}
