/*
 * Editor asset holding the award pools for turntable, login, key, bonus gacha, bonus buy and shop
 * rewards. It is loaded lazily from Resources and shared as one static instance.
 */
using UnityEngine;

[CreateAssetMenu(menuName="Game Config/Award Setting")]
public class AwardSetting : ScriptableObject
{
    static AwardSetting _Instance = null;
    /// <summary>
    /// Loads "Award Setting" from a Resources folder on first access; if the asset is missing, the
    /// result stays null and loading is retried on every access.
    /// </summary>
    public static AwardSetting Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = Resources.Load<AwardSetting>("Award Setting");
            }
            return _Instance;
        }
    }

    [Header("Turntable")]    
    public AwardConfig[] Turntable_Coin;
    public AwardConfig[] Turntable_Skin;

    [Header("Login")]
    public AwardConfig[] LoginAward;
    public AwardConfig LoginSkinReplace;

    [Header("Key")]
    public AwardConfig[] Key_Coin;
    public AwardConfig[] Key_Diamond;
    public AwardConfig[] Key_Equip;

    [Header("Bonus Gacha")]
    public AwardConfig[] BonusGacha_Coin;
    public AwardConfig[] BonusGacha_Diamond;
    public AwardConfig[] BonusGacha_Equip;
    public AwardConfig BonusGacha_First;

    [Header("Bonus Buy")]
    public AwardConfig[] BonusBuy_Buy;
    public AwardConfig[] BonusBuy_Video;

    [Header("Bonus Buy")]
    public AwardConfig[] Shop_GachaFree;
    public AwardConfig[] Shop_GachaDiamond;

    /// <summary>
    /// Linear search of Turntable_Skin that returns the first award whose skin key equals key, or
    /// null when none matches or the array is empty.
    /// </summary>
    AwardConfig FindAwardSkin(string key)
    {
        foreach(AwardConfig config in Turntable_Skin)
        {
            if (config.Skin.Key == key)
                return config;
        }
        return null;
    }
}
