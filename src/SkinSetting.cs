/*
 * A list of skins loaded from Resources, with a default skin, searched one by one by key.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game Config/Skin Setting")]
public class SkinSetting : ScriptableObject
{
	private static SkinSetting _Instance;
	public static SkinSetting Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = Resources.Load<SkinSetting>("Skin Setting");
			}
			return _Instance;
		}
	}
	public SkinConfig DefaultSkin;
	[Space]
	public	SkinConfig[] Skins;
	public SkinConfig GetSkinData(string key)
	{
		foreach (var n in Skins)
		{
			if (n.Key == key)
			{
				return n;
			}
		}
		// An unknown key gives null here, but GetSkinIndex below returns 0 for it, the same as for
		// the first skin.
		return null;
	}
	public int GetSkinIndex(string key)
	{
		for (var i = 0; i < Skins.Length; i++)
		{
			if (Skins[i].Key == key)
			{
				return i;
			}
		}
		return 0;
	}
	[ContextMenu("Load Config")]
	public void LoadConfig()
	{
	}
}
