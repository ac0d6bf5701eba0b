/*
 * Museum item data loaded from Resources. Each MuseumConfig is one collectible keyed by its asset
 * name, and MuseumSetting groups them into slot-machine, normal and default sets. It answers
 * whether a key is a default item and whether the player owns every item already unlocked.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UI.Localization;

[CreateAssetMenu(menuName = "Game Config/Museum Config")]
public class MuseumConfig : ScriptableObject
{
	public enum ItemType
	{
		Default = -1,
		Normal,
		LevelAward,
		BlackMarket,
	}
	public int Index;
	public LocalizatoinConfig Title;
	public LevelConfig UnlockLevel;
	public ItemType Type;
	public int Price;

	public string Key
	{
		get { return name; }
	}
	public string Icon
	{
		get { return "Texture/MuseumIcon/" + name; }
	}
}

[CreateAssetMenu(menuName = "Game Config/Museum Setting")]
public class MuseumSetting : ScriptableObject
{
	private static MuseumSetting _Instance;
	public static MuseumSetting Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = Resources.Load<MuseumSetting>("Museum Setting");
			}
			return _Instance;
		}
	}
	public MuseumConfig[] SlotMachineConfigs;
	public MuseumConfig[] NormalConfigs;
	public MuseumConfig[] DefaultConfigs;
	[Space]
	public TouristConfig[] TouristConfigs;
	private Dictionary<string,MuseumConfig> Dic_Default;
	public bool CheckIsDefault(string key)
	{
		// The lookup is built on the first call and cached, and Add throws if two default configs
		// share an asset name.
		if (Dic_Default == null)
		{
			Dic_Default = new Dictionary<string, MuseumConfig>();
			foreach (var i in DefaultConfigs)
			{
				Dic_Default.Add(i.Key, i);
			}
		}
		return Dic_Default.ContainsKey(key);
	}
	public bool CheckNormalOwnAll()
	{
		foreach (var element in NormalConfigs)
		{
			// Only items with an unlock index below the current level index count. For example, at
			// level index 5 an item unlocked at 5 is skipped. An empty array gives true.
			if (element.UnlockLevel.Index< GameData.GetLevelIndex() && !MuseumDataManager.Instance.CheckOwn(element.Key))
			{
				return false;
			}
		}
		return true;
	}
	public bool CheckSlotMachineOwnAll()
	{
		foreach (var element in SlotMachineConfigs)
		{
			if (element.UnlockLevel.Index < GameData.GetLevelIndex() && !MuseumDataManager.Instance.CheckOwn(element.Key))
			{
				return false;
			}
		}
		return true;
	}
}
