/// <summary>
/// 游戏存储
/// </summary>
public partial class GameData
{
    /// <summary>
    /// Each constant is a PlayerPrefs key name. Renaming a string leaves values already saved under
    /// the old key unread, so existing players fall back to the defaults.
    /// </summary>
    private const string KEY_DATA_VERSION = "DataVersion";              // 存储版本号
    private const string KEY_NEW_GUIDE = "NewGuide";                    // 新手引导

    /// <summary>
    /// SetLogin writes this key once, in unpadded year-month-day form. Track_AF_Login later splits
    /// it on '-' to rebuild the date.
    /// </summary>
    private const string KEY_FIRST_LOGIN_DATE = "FirstLoginDate";       // 首次登录日期

    private const string KEY_SCORE = "Score";                           // 分数
    private const string KEY_VIBRATE = "Vibrate";                       // 震动设置
    /// <summary>
    /// Counts distinct login days, not consecutive ones. SetLogin adds one for each new day it
    /// sees.
    /// </summary>
    private const string KEY_LOGIN_DAYS = "LoginDays";                  // 登录天数
    private const string KEY_LOGIN_DATE = "LoginDate";                  // 登录日期
    private const string KEY_PLAYER_NAME = "PlayerName";                // 玩家名字
    private const string KEY_COIN = "Coin";                             // 金币
    private const string KEY_DIAMOND = "Diamond";                       // 钻石
    private const string KEY_NO_ADS = "NoAds";                          // 关广告
    private const string KEY_BUY_BUNDLE = "BuyBundle";                  // 购物车
    private const string KEY_TOTAL_PLAY_TIMES = "TotalPlayTimes";       // 累计游玩次数

    /// <summary>
    /// SetLogin clears LOGIN_AWARD_GET on each new day. LOGIN_AWARD_INDEX only moves forward,
    /// through SetLoginAwardIndex.
    /// </summary>
    private const string KEY_LOGIN_AWARD_GET = "LoginAwardGET";         // 是否已领取登录奖励
    private const string KEY_LOGIN_AWARD_INDEX = "LoginAwardIndex";     // 已领取登录奖励位置

    private const string KEY_LEVEL_INDEX = "LevelIndex";                // 关卡存储
    private const string KEY_LEVEL_DATA = "LevelData";                  // 关卡存储
    private const string KEY_LEVEL_LAST_PLAY = "LevelLastPlay";         // 上次游玩关卡

    private const string KEY_OWN_KEY = "OwnKey";                        // 钥匙拥有量
    private const string KEY_TURNTABLE_PLAYED = "TurntablePlayed";      // 转盘显示情况

    /// <summary>
    /// These counters feed the once-only threshold events sent by the Track_AF_* methods below.
    /// </summary>
    private const string KEY_WATCH_VIDEO_TIMES = "WatchVideoTimes";     // 广告播放统计
    private const string KEY_CLICK_VIDEO_TIMES = "ClickVideoTimes";     // 广告点击统计
    private const string KEY_WATCH_INTER_TIMES = "WatchInterTimes";     // 广告插屏统计

    private const string KEY_MT_BACKGROUND_PLAY = "MT_BackgroundPlay";  // MT后台播放持续时间统计

    // 领取奖励回调
    public static System.Action<int, System.Nullable<UnityEngine.Vector3>> OnDiamondUpdate;
    public static System.Action<int, UnityEngine.Vector3> OnExpUpdate;

    // GDPR最新设计：KEY名称统一加前缀GDPR_
    private const string KEY_GDPR_EU_USER = "GDPR_EUUser";              // GDPR_is not/is EU's User
    private const string KEY_GDPR_VERIFY = "GDPR_Verify";               // GDPR_Verify
    /// <summary>
    /// Analytics and ads read as allowed when never stored, so consent is assumed until
    /// SetGDPR_Analytics or SetGDPR_ADS writes false.
    /// </summary>
    private const string KEY_GDPR_ANALYTICS = "GDPR_ANALYTICS";         // GDPR_ANALYTICS allow state: 1 - allow  0 - not allow
    private const string KEY_GDPR_ADS = "GDPR_ADS";                     // GDPR_ADS allow state: 1 - allow  0 - not allow

    /// <summary>
    /// EU用户标记
    /// </summary>
    public static void SetGDPR_EUUser(int type)
    {
        // Stored as the raw int. GetGDPR_EUUser treats only 1 as an EU user, so any other value, 2
        // included, reads as false.
        UnityEngine.PlayerPrefs.SetInt(KEY_GDPR_EU_USER, type);
        // Save flushes to disk at once, so the choice survives the app being killed right after it
        // is made. Every setter in this file follows the same write-then-Save pattern.
        UnityEngine.PlayerPrefs.Save();
    }
    public static bool GetGDPR_EUUser()
    {
        return UnityEngine.PlayerPrefs.GetInt(KEY_GDPR_EU_USER, 0) == 1;
    }

    /// <summary>
    /// GDPR认证标记
    /// </summary>
    public static void SetGDPR_Verify(bool verify)
    {
        UnityEngine.PlayerPrefs.SetInt(KEY_GDPR_VERIFY, verify ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }
    public static bool GetGDPR_Verify()
    {
        return UnityEngine.PlayerPrefs.GetInt(KEY_GDPR_VERIFY, 0) == 1;
    }

    /// <summary>
    /// 是否允许Analytics数据收集
    /// </summary>
    public static void SetGDPR_Analytics(bool allow)
    {
        UnityEngine.PlayerPrefs.SetInt(KEY_GDPR_ANALYTICS, allow ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }
    public static bool GetGDPR_Analytics()
    {
        return UnityEngine.PlayerPrefs.GetInt(KEY_GDPR_ANALYTICS, 1) == 1;    // 默认是允许开启的
    }

    /// <summary>
    /// 是否允许广告数据收集
    /// </summary>
    public static void SetGDPR_ADS(bool allow)
    {
        UnityEngine.PlayerPrefs.SetInt(KEY_GDPR_ADS, allow ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }
    public static bool GetGDPR_ADS()
    {
        return UnityEngine.PlayerPrefs.GetInt(KEY_GDPR_ADS, 1) == 1;         // 默认是允许开启的
    }

    /// <summary>
    /// 初始化SDK的GDPR状态(第一时间设置固定的GDPR状态)
    /// </summary>
    public static void InitGDPRState()
    {
        // Non-EU users return at once, so WJUtils gets no ads-consent call for them.
        if (!GetGDPR_EUUser())
        {
            return;
        }

        //需要拦截广告请求
        WJUtils.setGDPRAdsConsent(GetGDPR_ADS());
    }

    /// <summary>
    /// d3, d7, d14留存
    /// </summary>
    public static void Track_AF_Login()
    {
        // With no first-login key, the default parses to the epoch and the day gap runs into the
        // tens of thousands. No retention event can fire until SetLogin has stored a real date.
        string[] dateStr = UnityEngine.PlayerPrefs.GetString(KEY_FIRST_LOGIN_DATE, "1970-1-1").Split('-');
        System.DateTime firstLoginDate = new System.DateTime(int.Parse(dateStr[0]), int.Parse(dateStr[1]), int.Parse(dateStr[2]));
        // The first-login date is parsed at midnight, so Days counts whole days since the start of
        // that day. Opening the app at any hour three days later gives 3.
        System.TimeSpan timeSpan = System.DateTime.Now - firstLoginDate;
        int dayDiff = timeSpan.Days;
        UnityEngine.Debug.Log($"===AF==={firstLoginDate}==={timeSpan.Days}");

        // 上报d3, d7, d14留存
        if (dayDiff == 3 && UnityEngine.PlayerPrefs.GetInt("d3_retained", 0) == 0)
        {
            // Only an exact gap of 3 counts, so a player who does not open the app on that day
            // never sends d3_retained. The flag is saved before the event, so the event goes out
            // at most once; the 7- and 14-day checks work the same way.
            UnityEngine.PlayerPrefs.SetInt("d3_retained", 1);
            UnityEngine.PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("d3_retained");
        }
        if (dayDiff == 7 && UnityEngine.PlayerPrefs.GetInt("d7_retained", 0) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt("d7_retained", 1);
            UnityEngine.PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("d7_retained");
        }
        if (dayDiff == 14 && UnityEngine.PlayerPrefs.GetInt("d14_retained", 0) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt("d14_retained", 1);
            UnityEngine.PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("d14_retained");
        }
    }

    /// <summary>
    /// 10, 25次 插屏广告次数
    /// </summary>
    public static void Track_AF_WatchInterTimes()
    {
        // The counter is incremented and saved before the thresholds are checked, so num is the
        // running total including this call. The tenth call makes num 10 and fires watch_inter_10.
        int num = UnityEngine.PlayerPrefs.GetInt(KEY_WATCH_INTER_TIMES, 0) + 1;
        UnityEngine.PlayerPrefs.SetInt(KEY_WATCH_INTER_TIMES, num);
        UnityEngine.PlayerPrefs.Save();
        // 上报10, 25次 插屏广告次数

        if (num >= 10 && UnityEngine.PlayerPrefs.GetInt("watch_inter_10", 0) == 0)
        {
            // Because the check is >= combined with a saved flag, an unflagged milestone fires on
            // the next call at or above it. Once its flag is saved it never fires again.
            UnityEngine.PlayerPrefs.SetInt("watch_inter_10", 1);
            UnityEngine.PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("watch_inter_10"); // 上报10次 插屏广告次数
        }
        if (num >= 25 && UnityEngine.PlayerPrefs.GetInt("watch_inter_25", 0) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt("watch_inter_25", 1);
            UnityEngine.PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("watch_inter_25"); // 上报25次 插屏广告次数
        }    
    }

    /// <summary>
    /// 5, 15次 激励视频播放次数
    /// </summary>
    public static void Track_AF_WatchVideoTimes()
    {
        // Same counter-then-threshold scheme for rewarded video views. Call 5 fires
        // watch_rewarded_5 and call 15 fires watch_rewarded_15.
        int num = UnityEngine.PlayerPrefs.GetInt(KEY_WATCH_VIDEO_TIMES, 0) + 1;
        UnityEngine.PlayerPrefs.SetInt(KEY_WATCH_VIDEO_TIMES, num);
        UnityEngine.PlayerPrefs.Save();
        // 上报5, 15次 激励视频播放次数
        if (num >= 5 && UnityEngine.PlayerPrefs.GetInt("watch_rewarded_5", 0) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt("watch_rewarded_5", 1);
            UnityEngine.PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("watch_rewarded_5"); // 上报5次 激励视频播放次数
        }
        if (num >= 15 && UnityEngine.PlayerPrefs.GetInt("watch_rewarded_15", 0) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt("watch_rewarded_15", 1);
            UnityEngine.PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("watch_rewarded_15"); // 上报15次 激励视频播放次数
        }
    }

    /// <summary>
    /// 5, 15次 激励视频点击次数
    /// </summary>
    public static void Track_AF_ClickVideoTimes()
    {
        // Clicks are counted apart from views, each with its own key and its own once-only flags.
        int num = UnityEngine.PlayerPrefs.GetInt(KEY_CLICK_VIDEO_TIMES, 0) + 1;
        UnityEngine.PlayerPrefs.SetInt(KEY_CLICK_VIDEO_TIMES, num);
        UnityEngine.PlayerPrefs.Save();
        // 上报5, 15次 激励视频点击次数

        if (num >= 5 && UnityEngine.PlayerPrefs.GetInt("click_reward_5", 0) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt("click_reward_5", 1);
            UnityEngine.PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("click_reward_5"); // 上报5次 激励视频点击次数
        }
        if (num >= 15 && UnityEngine.PlayerPrefs.GetInt("click_reward_15", 0) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt("click_reward_15", 1);
            UnityEngine.PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("click_reward_15"); // 上报15次 激励视频点击次数
        }
    }

    /// <summary>
    /// 关卡进度统计
    /// </summary>
    public static void Track_Level_Achieved()
    {
        // The stored index is zero-based, so level runs one ahead. An index of 9 means level 10
        // and fires level_achieved_10.
        int levelindex = GameData.GetLevelIndex();
        int level = levelindex + 1;
        if (level >= 10 && UnityEngine.PlayerPrefs.GetInt("level_achieved_10", 0) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt("level_achieved_10", 1);
            UnityEngine.PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("level_achieved_10");
        }
        if (level >= 20 && UnityEngine.PlayerPrefs.GetInt("level_achieved_20", 0) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt("level_achieved_20", 1);
            UnityEngine.PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("level_achieved_20");
        }
        if (level >= 50 && UnityEngine.PlayerPrefs.GetInt("level_achieved_50", 0) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt("level_achieved_50", 1);
            UnityEngine.PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("level_achieved_50");
        }
        if (level >= 100 && UnityEngine.PlayerPrefs.GetInt("level_achieved_100", 0) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt("level_achieved_100", 1);
            UnityEngine.PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("level_achieved_100");
        }
        // completed_all_levels fires once level reaches the number of configured levels. With 120
        // levels, for example, that needs an index of 119.
        if(level >= LevelSetting.Instance.Levels.Count && UnityEngine.PlayerPrefs.GetInt("completed_all_levels", 0) == 0)
        {
            UnityEngine.PlayerPrefs.SetInt("completed_all_levels", 1);
            UnityEngine.PlayerPrefs.Save();
            EventTrackingHelper.TrackEvent("completed_all_levels");
        }
    }

    /// <summary>
    /// 设置玩家名字
    /// </summary>
    public static void SetPlayerName(string name)
    {
        // Overwrites any earlier name; from then on GetPlayerName returns this value instead of
        // its default.
        UnityEngine.PlayerPrefs.SetString(KEY_PLAYER_NAME, name);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// 获得玩家名字
    /// </summary>
    /// <returns></returns>
    public static string GetPlayerName()
    {
        // With no saved name, the default depends on the configured language. Chinese or
        // ChineseSimplified gives the Chinese default, anything else gives Player. The default is
        // returned but not stored.
        return UnityEngine.PlayerPrefs.GetString(KEY_PLAYER_NAME, TORVILOR.IScriptableObjectReader<TORVILOR.SettingReader, TORVILOR.SettingAsset>.ScriptableObject.Language == UnityEngine.SystemLanguage.Chinese || TORVILOR.IScriptableObjectReader<TORVILOR.SettingReader, TORVILOR.SettingAsset>.ScriptableObject.Language == UnityEngine.SystemLanguage.ChineseSimplified ? "玩家" : "Player");
    }

    /// <summary>
    /// 设置存储版本号
    /// </summary>
    public static void SetDataVersion(int? version = null)
    {
        // ?? binds looser than +, so a null version stores the current value plus one: 0 becomes
        // 1. An explicit version replaces the stored one outright.
        UnityEngine.PlayerPrefs.SetInt(KEY_DATA_VERSION, version ?? GetDataVersion() + 1);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// 获得存储版本号
    /// </summary>
    /// <returns></returns>
    public static int GetDataVersion()
    {
        return UnityEngine.PlayerPrefs.GetInt(KEY_DATA_VERSION, 0);
    }

    /// <summary>
    /// 设置金币
    /// </summary>
    /// <param name="num"></param>
    /// <param name="startPos"></param>
    public static void SetCoin(int num, UnityEngine.Vector3? startPos = null, bool isAdd = true)
    {
        // With isAdd, num is added to the saved balance, so a negative num spends. With isAdd
        // false, the balance is replaced by num.
        int total = isAdd ? GetCoin() + num : num;
        UnityEngine.PlayerPrefs.SetInt(KEY_COIN, total);
        UnityEngine.PlayerPrefs.Save();
        // Listeners are notified after Save, with the new total and the optional start position,
        // so a handler that calls GetCoin sees the updated balance.
        if (OnCoinUpdate != null)
            OnCoinUpdate(total, startPos);
    }
    /// <summary>
    /// While this is null, SetCoin saves coin changes without notifying anyone.
    /// </summary>
    public static System.Action<int, UnityEngine.Vector3?> OnCoinUpdate = null;

    public static int GetCoin()
    {
        return UnityEngine.PlayerPrefs.GetInt(KEY_COIN, 0);
    }

    /// <summary>
    /// Mirrors SetCoin for diamonds, but startPos has no default and must be passed, even as null.
    /// OnDiamondUpdate receives the same total-and-position pair.
    /// </summary>
    public static void SetDiamond(int num, UnityEngine.Vector3? startPos, bool isAdd = true)
    {
        int total = isAdd ? GetDiamond() + num : num;
        UnityEngine.PlayerPrefs.SetInt(KEY_DIAMOND, total);
        UnityEngine.PlayerPrefs.Save();
        if (OnDiamondUpdate != null)
            OnDiamondUpdate(total, startPos);
    }

    public static int GetDiamond()
    {
        return UnityEngine.PlayerPrefs.GetInt(KEY_DIAMOND, 0);
    }

    /// <summary>
    /// 设置去广告
    /// </summary>
    /// <param name="remove"></param>
    public static void SetNoAds(bool remove)
    {
        UnityEngine.PlayerPrefs.SetInt(KEY_NO_ADS, remove ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }

    public static bool GetNoAds()
    {
        return UnityEngine.PlayerPrefs.GetInt(KEY_NO_ADS, 0) == 1;
    }

    /// <summary>
    /// 设置购物车购买标记
    /// </summary>
    public static void SetBuyBundle()
    {
        // Takes no parameter, so it can only mark the bundle as bought.
        UnityEngine.PlayerPrefs.SetInt(KEY_BUY_BUNDLE, 1);
        UnityEngine.PlayerPrefs.Save();
    }

    public static bool GetBuyBundle()
    {
        return UnityEngine.PlayerPrefs.GetInt(KEY_BUY_BUNDLE, 0) == 1;
    }

    /// <summary>
    /// 获得震动情况
    /// </summary>
    public static bool GetVibrate()
    {
        // Vibration reads as on until SetVibrate stores false.
        return UnityEngine.PlayerPrefs.GetInt(KEY_VIBRATE, 1) == 1;
    }

    /// <summary>
    /// 设置震动
    /// </summary>
    public static void SetVibrate(bool open)
    {
        UnityEngine.PlayerPrefs.SetInt(KEY_VIBRATE, open ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// 设置登录日期: app启动时调用
    /// </summary>
    public static void SetLogin()
    {
        // Month and day are unpadded, matching the '-' split used by GetLoginDate and
        // Track_AF_Login.
        string date = string.Format("{0}-{1}-{2}", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day);
        // Read before anything is written. On a fresh install it is the epoch default, so the
        // new-day branch below runs.
        System.DateTime lastLogin = GetLoginDate();

        // The first-login date is written only when the key is absent, so later launches never
        // move it.
        if(!UnityEngine.PlayerPrefs.HasKey(KEY_FIRST_LOGIN_DATE))
        {
            UnityEngine.PlayerPrefs.SetString(KEY_FIRST_LOGIN_DATE, date);
            UnityEngine.PlayerPrefs.Save();
        }

        // 新的一天
        if (System.DateTime.Now.Year > lastLogin.Year || System.DateTime.Now.Month > lastLogin.Month || System.DateTime.Now.Day > lastLogin.Day)
        {
            // A new day means the current year, month or day is above the stored one; the same
            // calendar day changes nothing. On a new day the award flag is cleared, the day count
            // rises by one and today becomes the last login.
            SetLoginAwardGet(false);
            UnityEngine.PlayerPrefs.SetInt(KEY_LOGIN_DAYS, GetLoginDays() + 1);
            UnityEngine.PlayerPrefs.SetString(KEY_LOGIN_DATE, date);
            UnityEngine.PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// 获得上次登录日期
    /// </summary>
    public static System.DateTime GetLoginDate()
    {
        // Falls back to the epoch when nothing is stored, so the first launch always counts as a
        // new day.
        string[] dateStr = UnityEngine.PlayerPrefs.GetString(KEY_LOGIN_DATE, "1970-1-1").Split('-');
        return new System.DateTime(int.Parse(dateStr[0]), int.Parse(dateStr[1]), int.Parse(dateStr[2]));
    }

    /// <summary>
    /// 获得总登录天数
    /// </summary>
    public static int GetLoginDays()
    {
        return UnityEngine.PlayerPrefs.GetInt(KEY_LOGIN_DAYS, 0);
    }


    /// <summary>
    /// 设置登录奖励获取位置
    /// </summary>
    public static void SetLoginAwardIndex()
    {
        // Each call advances the index by one, with no upper bound applied here.
        UnityEngine.PlayerPrefs.SetInt(KEY_LOGIN_AWARD_INDEX, GetLoginAwardIndex() + 1);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// 获得登录奖励获取位置
    /// </summary>
    public static int GetLoginAwardIndex()
    {
        return UnityEngine.PlayerPrefs.GetInt(KEY_LOGIN_AWARD_INDEX, 0);
    }


    /// <summary>
    /// 设置当天是否领取登录奖励
    /// </summary>
    public static void SetLoginAwardGet(bool isGet)
    {
        UnityEngine.PlayerPrefs.SetInt(KEY_LOGIN_AWARD_GET, isGet ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// 获得当天是否已领取登录奖励
    /// </summary>
    public static bool GetLoginAwardGet()
    {
        // No default is passed, so a missing key reads as 0 and the award counts as not yet taken.
        return UnityEngine.PlayerPrefs.GetInt(KEY_LOGIN_AWARD_GET) == 1;
    }

    /// <summary>
    /// 累计游戏次数
    /// </summary>
    public static void AddTotalPlayTimes()
    {
        // Read, add one, write: each call raises the total by exactly one.
        UnityEngine.PlayerPrefs.SetInt(KEY_TOTAL_PLAY_TIMES, GetTotalPlayTimes() + 1);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// 获得总游戏次数
    /// </summary>
    public static int GetTotalPlayTimes()
    {
        return UnityEngine.PlayerPrefs.GetInt(KEY_TOTAL_PLAY_TIMES, 0);
    }

    /// <summary>
    /// 统计MT后台播放持续时间
    /// </summary>
    /// <param name="reset"></param>
    public static void AddMTBackgroundPlay(bool reset = false)
    {
        // reset writes 0; otherwise each call raises the stored count by one.
        UnityEngine.PlayerPrefs.SetInt(KEY_MT_BACKGROUND_PLAY, reset ? 0 : GetMTBackgroundPlay() + 1);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// 获得MT后台播放持续时间
    /// </summary>
    public static int GetMTBackgroundPlay()
    {
        return UnityEngine.PlayerPrefs.GetInt(KEY_MT_BACKGROUND_PLAY, 0);
    }

    /// <summary>
    /// 设置当前关卡
    /// </summary>
    /// <param name="index"></param>
    public static void SetLevelIndex(int index)
    {
        // The level index only moves forward. An equal or lower value returns without saving or
        // tracking, so replaying an old level cannot lower progress.
        if (index <= GameData.GetLevelIndex())
            return;

        UnityEngine.PlayerPrefs.SetInt(KEY_LEVEL_INDEX, index);
        UnityEngine.PlayerPrefs.Save();

        // Runs after the new index is saved, because Track_Level_Achieved reads it back through
        // GetLevelIndex.
        GameData.Track_Level_Achieved();
    }

    /// <summary>
    /// 获得当前关卡
    /// </summary>
    public static int GetLevelIndex()
    {
        return UnityEngine.PlayerPrefs.GetInt(KEY_LEVEL_INDEX, 0);
    }

    /// <summary>
    /// 设置关卡存储
    /// </summary>
    /// <param name="json"></param>
    public static void SetLevelData(string json)
    {
        // Stores the caller's JSON as given. GetLevelData returns an empty string when nothing has
        // been stored.
        UnityEngine.PlayerPrefs.SetString(KEY_LEVEL_DATA, json);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// 获得关卡存储
    /// </summary>
    public static string GetLevelData()
    {
        return UnityEngine.PlayerPrefs.GetString(KEY_LEVEL_DATA, string.Empty);
    }

    /// <summary>
    /// 设置上次游玩关卡
    /// </summary>
    /// <param name="index"></param>
    public static void SetLevelLastPlay(int index)
    {
        // Unlike SetLevelIndex, any value is accepted here, including lower ones.
        UnityEngine.PlayerPrefs.SetInt(KEY_LEVEL_LAST_PLAY, index);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// 获得上次游玩关卡
    /// </summary>
    public static int GetLevelLastPlay()
    {
        return UnityEngine.PlayerPrefs.GetInt(KEY_LEVEL_LAST_PLAY, 0);
    }

    /// <summary>
    /// 设置钥匙量
    /// </summary>
    /// <param name="num"></param>
    public static void SetOwnKey(int num)
    {
        // Values above 3 are stored as 3. Values of 3 or less, negatives included, pass through
        // unchanged.
        if (num > 3)
            num = 3;
        UnityEngine.PlayerPrefs.SetInt(KEY_OWN_KEY, num);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// 获得钥匙量
    /// </summary>
    public static int GetOwnKey()
    {
        return UnityEngine.PlayerPrefs.GetInt(KEY_OWN_KEY, 0);
    }

    /// <summary>
    /// 设置转盘界面显示
    /// </summary>
    /// <param name="turned"></param>
    public static void SetTurntablePlayed(int turned = 1)
    {
        // Any int can be stored, but GetTurntablePlayed treats only 1 as played.
        UnityEngine.PlayerPrefs.SetInt(KEY_TURNTABLE_PLAYED, turned);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// 获得转盘界面显示(only first play)
    /// </summary>
    public static bool GetTurntablePlayed()
    {
        return UnityEngine.PlayerPrefs.GetInt(KEY_TURNTABLE_PLAYED, 0) == 1;
    }
}
