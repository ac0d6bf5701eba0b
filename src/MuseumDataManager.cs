/*
 * Stores which museum items and tourists the player has, as JSON under one PlayerPrefs key. Awake
 * loads it, and each add of a new key saves at once. Adding a key already present returns without
 * saving.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MuseumData
{
	public List<string> Own = new List<string>();
	public List<string> Toursit = new List<string>();
}

public class MuseumDataManager : MonoBehaviour
{
	public static MuseumDataManager Instance
	{
		get;
		private set;
	}

	const string DATE_KEY = "PlayerMuseumData";

	private MuseumData m_Data;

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
		string data = PlayerPrefs.GetString(DATE_KEY, string.Empty);
		if (string.IsNullOrEmpty(data))
		{
			m_Data = new MuseumData();
		}
		else
		{
			m_Data = JsonUtility.FromJson<MuseumData>(data);
		}
	}
	public void Save()
	{
		string data = JsonUtility.ToJson(m_Data);
		PlayerPrefs.SetString(DATE_KEY, data);
		PlayerPrefs.Save();
	}


    //===========================
    public void AddItem(string key)
	{
		if(m_Data.Own.Contains(key))
		{
			return;
		}
		m_Data.Own.Add(key);
		Save();
	}
	public bool CheckOwn(string key)
	{
		// Items marked default in MuseumSetting count as owned without being stored.
		return m_Data.Own.Contains(key) || MuseumSetting.Instance.CheckIsDefault(key);
	}


    //===========================
    public void AddTourist(string key)
	{
		if (m_Data.Toursit.Contains(key))
		{
			return;
		}
		m_Data.Toursit.Add(key);
		Save();
	}
	public bool CheckTourist(string key)
	{
		// Tourists have no default set: only stored keys count.
		return m_Data.Toursit.Contains(key);
	}
}
