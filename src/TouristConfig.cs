/*
 * Tourist data keyed by its asset name, together with the level that unlocks it.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Tourist Config")]
public class TouristConfig : ScriptableObject
{
	public LevelConfig UnlockLevel;
	public string Key
	{
		get { return name; }
	}
}
