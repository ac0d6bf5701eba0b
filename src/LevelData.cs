/*
 * Keeps per-level progress counters in a dictionary keyed by level, converting it to and from a
 * list because Unity serialization stores lists but not dictionaries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayerLevelData : ISerializationCallbackReceiver {

    [SerializeField]
    List<LevelData> List_Data = new List<LevelData>();

    public List<String> List_BonusLevel = new List<string>();
    public Dictionary<int, LevelData> Dic_Data = new Dictionary<int, LevelData>();

    public void OnBeforeSerialize() {
        // Rebuilt from the dictionary on every serialize.
        List_Data = new List<LevelData>(Dic_Data.Values);
    }

    public void OnAfterDeserialize() {
        foreach (var obj in List_Data) {
            // If the loaded list has duplicate keys, the last entry wins.
            Dic_Data[obj.Key] = obj;
        }
    }
}

[Serializable]
public class LevelData {

    public int Key;
    public int TotalTimes = 0;
    public int FirstClearTimes = 0;
    public int FirstClearReviveTimes = 0;
    public int FirstClearHintTimes = 0;
    public bool IsClear = false;

    public LevelData(int key) {
        Key = key;
    }
}
