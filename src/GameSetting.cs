/*
 * Holds tunable plug, player, camera and test values in one editor asset loaded lazily from
 * Resources. Each value is exposed through a static property, so callers need no reference to the
 * asset. The file also defines the PlatformVersion choice and two serializable min/max ranges that
 * draw random values.
 */
using UnityEngine;

public enum PlatformVersion
{
    ChineseAudit,   //华为审核包
    ChineseAndroid, //正式安卓包
}

[System.Serializable]
public struct MinMax
{
    public float Min;
    public float Max;

    public MinMax(float min, float max)
    {
        Min = min;
        Max = max;
    }

    /// <summary>
    /// Unity's float Random.Range can return either end, so both Min and Max are possible results.
    /// </summary>
    public float GetRandom()
    {
        return Random.Range(Min, Max);
    }
}

[System.Serializable]
public struct MinMaxInt
{
    public int Min;
    public int Max;

    public MinMaxInt(int min, int max)
    {
        Min = min;
        Max = max;
    }

    /// <summary>
    /// The int overload of Random.Range excludes its upper bound, so Max + 1 makes Max reachable:
    /// Min 1 and Max 3 give 1, 2 or 3.
    /// </summary>
    public int GetRandom()
    {
        return Random.Range(Min, Max + 1);
    }
}

[CreateAssetMenu(menuName ="Game Config/Game Setting")]
public class GameSetting : ScriptableObject
{
    static GameSetting _Instance = null;
    /// <summary>
    /// Loads "Game Setting" from a Resources folder on first use; if the asset is missing, Instance
    /// stays null, loading is retried on each access, and every static property below throws
    /// NullReferenceException.
    /// </summary>
    public static GameSetting Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = Resources.Load<GameSetting>("Game Setting");
            }
            return _Instance;
        }
    }


    /// <summary>
    /// Each static property reads the matching serialized field of the loaded asset, so changing
    /// the asset changes what every caller sees.
    /// </summary>
    public static float PlugDragThredhold { get { return Instance.m_PlugDragThredhold; } }
    public static float PlugDragLength { get { return Instance.m_PlugDragLength; } }
    public static float PlugMoveDuration { get { return Instance.m_PlugMoveDuration; } }
    public static float PlugMoveDistance { get { return Instance.m_PlugMoveDistance; } }
    public static float PlayerMoveForce { get { return Instance.m_PlayerMoveForce; } }
    public static float PlayerMaxSpeed { get { return Instance.m_PlayerMaxSpeed; } }
    public static float PlayerJumpForce { get { return Instance.m_PlayerJumpForce; } }
    public static float PlayerMoveThredhold { get { return Instance.m_PlayerMoveThredhold; } }
    public static float PlayerFallThredhold { get { return Instance.m_PlayerFallThredhold; } }
    public static float FallHitEnergyThredhold { get { return Instance.m_FallHitEnergyThredhold; } }
    public static float RelativeSpeedThredhold { get { return Instance.m_RelativeSpeedThredhold; } }

    public static string CutSceneOpening { get { return Instance.m_CutScene_Opening; } }

    public static float CameraLerpSpeed { get { return Instance.m_CameraLerpSpeed; } }

    public static bool Test_UnityLog { get { return Instance.m_Test_UnityLog; } }
    /// <summary>
    /// Returns false whatever m_Test_ShowGMTools holds; ShowFPS does the same and does not read
    /// m_Test_FPS.
    /// </summary>
    public static bool Test_ShowGMTools { get { return false; } }
    public static bool TestGDPR { get { return Instance.m_Test_GDPR; } }
    public static bool ShowFPS { get { return false; } }
    public static bool TestIphoneXUI { get { return Instance.m_Test_IphoneXUI; } }
    public static bool Test_FakeSubscription { get { return Instance.m_Test_FakeSubscription; } }
    public static bool Test_UIManagerNotLoad { get { return Instance.m_Test_UIManagerNotLoad; } }
    public static SystemLanguage TestLanguage { get { return Instance.m_TestLanguage; } }

    public static GameData.GameModeType Test_ForceABMode { get { return Instance.m_Test_ForceABMode; } }

    /// <summary>
    /// Decided at run time by Common.IsAuditPackage; the serialized m_PlatformVersion field is not
    /// read here.
    /// </summary>
    public static PlatformVersion AppPlatform
    {
        get
        {
            if(Common.IsAuditPackage())
            {
                return PlatformVersion.ChineseAudit;
            }
            return PlatformVersion.ChineseAndroid;
        }
    }

    [Space]
    [SerializeField] string m_CutScene_Opening;

    [Space]
    [SerializeField] PlatformVersion m_PlatformVersion;

    [Header("Game")]
    [SerializeField] private float m_PlugDragThredhold = 50f;
    [SerializeField] private float m_PlugDragLength = 1f;

    [SerializeField] private float m_PlugMoveDuration = 1f;
    [SerializeField] private float m_PlugMoveDistance = 15f;

    [SerializeField] private float m_PlayerMoveForce = 10f;
    [SerializeField] private float m_PlayerMaxSpeed = 10f;
    [SerializeField] private float m_PlayerJumpForce = 5f;
    [SerializeField] private float m_PlayerMoveThredhold = 1f;
    [SerializeField] private float m_PlayerFallThredhold = 1f;
    [SerializeField] private float m_FallHitEnergyThredhold = 2f;
    [SerializeField] private float m_RelativeSpeedThredhold = 2f;

    [Header("Camera")]
    [SerializeField] private float m_CameraLerpSpeed = 5f;

    [SerializeField] private bool m_Test_GDPR;
    [SerializeField] private bool m_Test_FPS;
    [SerializeField] private bool m_Test_ShowGMTools;
    [SerializeField] private bool m_Test_IphoneXUI;
    [SerializeField] private bool m_Test_UnityLog;
    [SerializeField] private bool m_Test_FakeSubscription;
    [SerializeField] private bool m_Test_UIManagerNotLoad;
    /// <summary>
    /// A Header attribute labels only the inspector fields declared after it, so the test flags
    /// above it are listed under Camera.
    /// </summary>
    [Header("Test Setting")]
    [SerializeField] private SystemLanguage m_TestLanguage = SystemLanguage.English;

    /// <summary>
    /// Read through Test_ForceABMode; the meaning of each mode lives in GameData.
    /// </summary>
    [SerializeField] private GameData.GameModeType m_Test_ForceABMode;

    /// <summary>
    /// Static, so Unity does not serialize it into the asset; it exists only in memory and is
    /// shared by all code for the current run.
    /// </summary>
    public static bool GM_HintNoVideo;

}
