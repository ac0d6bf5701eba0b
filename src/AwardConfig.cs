/*
 * Editor-created asset describing one award: its type, a weight from 0 to 20, a value, an icon and
 * a skin.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Award Config")]
public class AwardConfig : ScriptableObject
{
    public EAwarType AwardType;
    [Range(0, 20)] public int Weight;
    public int Value;
    public Sprite Icon;
    public SkinConfig Skin;
}
