/*
 * Assigns each player an A/B group and derives a numeric test version from it. InitABType reads
 * the saved AB flag, the install version and the device UID to pick a GameModeType. It then builds
 * Version_ABTest as the main version number plus the mode's enum value. SetTestModeABType
 * overrides the mode afterwards and relies on InitABType having computed the base first.
 */
using UnityEngine;

public partial class GameData
{
    private const string KEY_AB_TEST = "ABTest";    // AB启动标志
    private const string KEY_AB_INIT_VERSION = "ABInitVersion";     // AB安装版本号
    private const int AB_GROUP_PART = 4;            // AB版本分支号
    private const string AB_MAIN_VERSION = "1.2.1"; // 主版本号

    /// <summary>
    /// Computed by InitABType; it stays 0 until that runs.
    /// </summary>
    private static int DEFAULT_AB_VERSION;          // 默认的AB版本号，AB测试版本号基于此值再做拓展

    /// <summary>
    /// AB测试深浅粒度
    /// </summary>
    public enum GameModeType
    {
        /// <summary>
        /// 默认模式
        /// </summary>
        Mode_Default,
        /// <summary>
        /// 老用户模式
        /// </summary>
        Mode_OldUser,
    }

    /// <summary>
    /// 游戏难度类型
    /// </summary>
    public static GameModeType ABGameType { get; private set; }

    /// <summary>
    /// AB测试版本
    /// </summary>
    public static string Version_ABTest { get; private set; }

    public static void InitABType(GameModeType? forceSetType = null)
    {
        // Dots are removed and the result is right-padded with zeros to four digits: 1.2.1 becomes
        // 121, then 1210. Mode_Default then yields 1210 and Mode_OldUser 1211.
        string mainVersion = AB_MAIN_VERSION.Replace(".", string.Empty);
        mainVersion = mainVersion.PadRight(AB_GROUP_PART, '0');
        DEFAULT_AB_VERSION = int.Parse(mainVersion);

        if (forceSetType != null)
        {
            ABGameType = forceSetType.Value;
        }
        else
        {
            if (GetUserABTest())
            {
                // 判断是否为老用户
                // 已广泛推送的用户
                if (GetABInitVersion() != AB_MAIN_VERSION || (UnityEngine.PlayerPrefs.GetInt("_MT_INSTALL", 0) != 0 && !HadSetABVersionBefore()))
                {
                    // A player counts as old if the stored install version differs from the main
                    // version, or if _MT_INSTALL is set while no install version was ever stored.
                    // A missing install version alone reads as the current one.
                    ABGameType = GameModeType.Mode_OldUser;
                }
                else
                {
                    // 新用户：老用户开放后安装的
                    string uid = WJUtils.GetDeviceUID();
                    // Needs a UID ending in at least six hex characters; otherwise Substring or
                    // ToInt32 throws.
                    uid = uid.Substring(uid.Length - 6, 6);
                    int m = System.Convert.ToInt32(uid, 16);
                    int mode = System.Enum.GetValues(typeof(GameModeType)).Length - 1;
                    // With two GameModeType members, mode is 1, so m becomes 0 and new users get
                    // Mode_Default.
                    m = mode > 0 ? m % mode : 0;

                    Debug.Log("##########AB Test uid New User===========modulo=" + mode);

                    if (m == 0)
                    {
                        ABGameType = GameModeType.Mode_Default;
                    }
                    else
                    {
                        ABGameType = GameModeType.Mode_OldUser;
                    }
                }
            }
            else
            {
                ABGameType = GameModeType.Mode_Default;
            }
        }

        Version_ABTest = (DEFAULT_AB_VERSION + (int)ABGameType).ToString();
        Debug.Log("##########AB Test version ========IsOpen: " + GetUserABTest() + "===Version: " + Version_ABTest);
    }

    #region 强制设置AB版本类型
    /// <summary>
    /// 强制设置AB版本类型
    /// </summary>
    /// <param name="type"></param>
    public static void SetTestModeABType(GameModeType type)
    {
        ABGameType = type;
        // Uses DEFAULT_AB_VERSION as computed by InitABType. If called before InitABType, the
        // version is just the enum value.
        Version_ABTest = (DEFAULT_AB_VERSION + (int)ABGameType).ToString();
    }
    #endregion

    #region 玩家标志处理(第一时间设置玩家AB标志状态)
    /// <summary>
    /// 设置AB启动
    /// </summary>
    /// <param name="doTest"></param>
    public static void SetUserABTest(bool doTest)
    {
        UnityEngine.PlayerPrefs.SetInt(KEY_AB_TEST, doTest ? 1 : 0);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// 获得玩家AB标志
    /// </summary>
    public static bool GetUserABTest()
    {
        return UnityEngine.PlayerPrefs.GetInt(KEY_AB_TEST, 0) == 1;
    }
    #endregion

    #region 玩家最初安装版本处理
    /// <summary>
    /// 设置AB安装版本
    /// </summary>
    public static void SetABInitVersion()
    {
        UnityEngine.PlayerPrefs.SetString(KEY_AB_INIT_VERSION, AB_MAIN_VERSION);
        UnityEngine.PlayerPrefs.Save();
    }

    /// <summary>
    /// 获得AB安装版本
    /// </summary>
    public static string GetABInitVersion()
    {
        return UnityEngine.PlayerPrefs.GetString(KEY_AB_INIT_VERSION, AB_MAIN_VERSION);
    }

    public static bool HadSetABVersionBefore()
    {
        // Checks the raw key with an empty default, so it shows whether SetABInitVersion has ever
        // run.
        return UnityEngine.PlayerPrefs.GetString(KEY_AB_INIT_VERSION, string.Empty) != string.Empty;
    }
    #endregion
}
