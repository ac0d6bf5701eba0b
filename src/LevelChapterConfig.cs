/*
 * Editor asset grouping a chapter's ordered levels, a bonus level, background names, a character
 * position and a title.
 */
using UnityEngine;

[CreateAssetMenu(menuName="Game Config/Level Chapter Config")]
public class LevelChapterConfig : ScriptableObject {
    public int ChapterIndex;
    public LevelConfig[] Levels;

    [Space]
    public LevelConfig BonusLevel;

    [Space]
    
    public string ChapterBackground;
    public string SkinBackground;
    public string MainBackground;

    public Vector3 CharacterPosition;

    public string Title;
}
