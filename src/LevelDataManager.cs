/*
 * Keeps per-level play statistics and the set of played bonus levels, loaded from GameData as JSON
 * in Awake and written back as JSON after each counting change. The Add methods create a level's
 * record on first use. Counts toward a first clear only grow while the level's IsClear flag is
 * false, and the GetFirstClear getters report them only once it is true. SetLevelClear changes
 * memory only, so the flag reaches storage with the next call that saves.
 */
using UnityEngine;

public class LevelDataManager : MonoBehaviour
{
	public static LevelDataManager Instance
	{
		get;
		private set;
	}

	protected PlayerLevelData m_Data;

	void Awake()
	{
		Instance = this;
		Load();
	}

	//===========================
	// data
	//===========================
	public void Load()
	{
		string data = GameData.GetLevelData();
		if (string.IsNullOrEmpty(data))
		{
			m_Data = new PlayerLevelData();
		}
		else
		{
			m_Data = JsonUtility.FromJson<PlayerLevelData>(data);
		}
	}

	//===========================
	public void Save()
	{
		string data = JsonUtility.ToJson(m_Data);
		GameData.SetLevelData(data);
	}

	//===========================
	public void AddBonusLevelPlayed(string key)
	{
		if (m_Data == null)
		{
			m_Data = new PlayerLevelData();
		}
		// A bonus level already in the list returns without saving, so repeated calls write only
		// once.
		if(m_Data.List_BonusLevel.Contains(key))
		{
			return;
		}
		m_Data.List_BonusLevel.Add(key);
		Save();
	}

	//===========================
	public bool GetBonusLevelPlayed(string key)
	{
		if (m_Data == null)
		{
			return false;
		}

		if (m_Data.List_BonusLevel.Contains(key))
		{
			return true;
		}

		return false;
	}

	//===========================
	public void AddPlayTimes(int key)
	{
		if (m_Data == null)
		{
			m_Data = new PlayerLevelData();
		}

		if (!m_Data.Dic_Data.ContainsKey(key))
		{
			m_Data.Dic_Data.Add(key, new LevelData(key));
		}

		// Example: three plays before clearing give TotalTimes 3 and FirstClearTimes 3; after
		// SetLevelClear a fourth play raises TotalTimes only.
		m_Data.Dic_Data[key].TotalTimes++;
		if (!m_Data.Dic_Data[key].IsClear)
		{
			m_Data.Dic_Data[key].FirstClearTimes++;
		}
		Save();
	}

	//===========================
	public void AddReviveTimes(int key)
	{
		if (m_Data == null)
		{
			m_Data = new PlayerLevelData();
		}

		if (!m_Data.Dic_Data.ContainsKey(key))
		{
			m_Data.Dic_Data.Add(key, new LevelData(key));
		}

		if (!m_Data.Dic_Data[key].IsClear)
		{
			m_Data.Dic_Data[key].FirstClearReviveTimes++;
			Save();
		}
	}

	//===========================
	public void AddHintTimes(int key)
	{
		if (m_Data == null)
		{
			m_Data = new PlayerLevelData();
		}

		if (!m_Data.Dic_Data.ContainsKey(key))
		{
			m_Data.Dic_Data.Add(key, new LevelData(key));
		}

		if (!m_Data.Dic_Data[key].IsClear)
		{
			m_Data.Dic_Data[key].FirstClearHintTimes++;
			Save();
		}
	}

	//===========================
	public void SetLevelClear(int key)
	{
		if (m_Data == null)
		{
			return;
		}

		// Only levels already recorded by one of the Add methods can be marked; unknown keys are
		// ignored.
		if (!m_Data.Dic_Data.ContainsKey(key))
		{
			return;
		}

		m_Data.Dic_Data[key].IsClear = true;
	}

	//===========================
	public int GetTotalTimes(int key)
	{
		if (m_Data == null)
		{
			return 0;
		}

		if (m_Data.Dic_Data.ContainsKey(key))
		{
			return m_Data.Dic_Data[key].TotalTimes;
		}

		return 0;
	}

	//===========================
	public int GetFirstClearTimes(int key)
	{
		if (m_Data == null)
		{
			return 0;
		}

		if (m_Data.Dic_Data.ContainsKey(key))
		{
			// Returns 0 until the level is cleared, even when attempts were counted.
			return m_Data.Dic_Data[key].IsClear ? m_Data.Dic_Data[key].FirstClearTimes : 0;
		}

		return 0;
	}

	//===========================
	public int GetFirstClearReviveTimes(int key)
	{
		if (m_Data == null)
		{
			return 0;
		}

		if (m_Data.Dic_Data.ContainsKey(key))
		{
			return m_Data.Dic_Data[key].IsClear ? m_Data.Dic_Data[key].FirstClearReviveTimes : 0;
		}

		return 0;
	}

	//===========================
	public int GetFirstClearHintTimes(int key)
	{
		if (m_Data == null)
		{
			return 0;
		}

		if (m_Data.Dic_Data.ContainsKey(key))
		{
			return m_Data.Dic_Data[key].IsClear ? m_Data.Dic_Data[key].FirstClearHintTimes : 0;
		}

		return 0;
	}
}
