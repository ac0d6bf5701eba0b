/*
 * Editor asset holding one level's index, reward money, gravity flag, opening and ending animation
 * names and award settings.
 */
using UnityEngine;

[CreateAssetMenu(menuName ="Game Config/Level Config")]
public class LevelConfig : ScriptableObject {
    public int Index;

    /// <summary>
    /// Removes every "_B" from the asset name, so "Level3_B" loads scene "Level3", the same scene
    /// as the asset without the suffix.
    /// </summary>
    public string SceneName
    {
        get
        {
            if (name.Contains("_B"))
                return name.Replace("_B", string.Empty);
            return name;
        }
    }

    [Space]
    public int Money;
    public bool IsLowGravity;

    [Space]
    public string AnimeOpeningName;
    public string AnimeEndingName;

    [Space]
    public ESpineItem StartAttach;

    public MuseumConfig MuseumAward;

    public ELevelPopWin PopWinType;
    [Range(0, 100)] public int AddSkinProgress;
}
