/*
 * Shared helpers: clock text from second counts, random picks over AwardConfig weights, device and
 * particle helpers, a vibration wrapper and a speed test for collisions. CaculatWeight and
 * GetRandomAwardByWeight give each award a random score scaled by its weight and sort by it.
 * GetRandomAwardByMulti draws from a list that holds each index once per weight point.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;

public static class TUtility
{
    public static long TimestampNow { get => RenveVanHelper.ConvertToUnixTimestamp(DateTime.Now); }

    public static string GetTimeLED_Min(int total)
    {
        // Minutes are not wrapped at 60: 3725 gives 62 minutes and 5 seconds, "62:05".
        int sec = total % 60;
        int min = total / 60;

        return string.Format("{0}:{1}", min.ToString().PadLeft(2, '0'), sec.ToString().PadLeft(2, '0'));
    }

    public static string GetTimeLED_Hour(int total)
    {
        // 3725 gives 1 hour, and the 125 seconds left make 2 minutes and 5 seconds: "01:02:05".
        int hour = total / 3600;

        total = total % 3600;

        int min = total / 60;

        int sec = total % 60;

        return string.Format("{0}:{1}:{2}", hour.ToString().PadLeft(2, '0'), min.ToString().PadLeft(2, '0'), sec.ToString().PadLeft(2, '0'));
    }

    public static string GetTimeLED_Day(int total)
    {
        if (total < 0)
        {
            total = 0;
        }

        // Negative input was clamped above. 90061 gives 1 day, and the 3661 left give "01:01:01"
        // after the day count and the text under key 2087.
        int day = total / 86400;

        total = total % 86400;

        int hour = total / 3600;
        total %= 3600;
        int min = total / 60;
        int sec = total % 60;

        return string.Format("{0}{1} {2}:{3}:{4}", day, LocalizationSetting.Instance.GetString("2087"), hour.ToString().PadLeft(2, '0'),
            min.ToString().PadLeft(2, '0'), sec.ToString().PadLeft(2, '0'));
    }

    public static string GetTimeLED_DayToHour(int total)
    {
        if (total < 0)
        {
            total = 0;
        }

        int day = total / 86400;

        // A day or more shows only the day count and that text. Below a day it falls through to
        // hours, minutes and seconds.
        if (day > 0)
        {
            return string.Format("{0}{1}", day, LocalizationSetting.Instance.GetString("2087"));
        }
        
        total = total % 86400;

        int hour = total / 3600;
        total %= 3600;
        int min = total / 60;
        int sec = total % 60;

        return string.Format("{0}:{1}:{2}",  hour.ToString().PadLeft(2, '0'),
           min.ToString().PadLeft(2, '0'), sec.ToString().PadLeft(2, '0'));
    }

    private static List<KeyValuePair<int, int>> CaculatWeight(AwardConfig[] awards)
    {
        // totalWeight is the weight sum plus 1, so Random.Range, whose int upper bound is
        // excluded, draws 0 to the weight sum. Weights 3 and 1 give draws of 0..4 and scores 4r
        // and 2r, so heavier awards tend to rank first, but any award can win, even one of weight
        // 0.
        int totalWeight = 1;

        foreach (var award in awards)
        {
            totalWeight += award.Weight;
        }

        List<KeyValuePair<int, int>> indexValuePair = new List<KeyValuePair<int, int>>();

        for (int i = 0; i < awards.Length; i++)
        {
            int value = (awards[i].Weight + 1) * Random.Range(0, totalWeight);

            indexValuePair.Add(new KeyValuePair<int, int>(i, value));
        }

        indexValuePair.Sort((kvp1, kvp2) => kvp2.Value - kvp1.Value);

        return indexValuePair;
    }
    /// <summary>
    /// 按权重大小随机获得若干个奖品,结果不重复，使用时注意备选奖品数要大于需求奖品数
    /// </summary>
    /// <param name="awards"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public static List<AwardConfig> GetRandomAwardByWeight(AwardConfig[] awards, int count)
    {
        int totalWeight = 1;

        foreach (var award in awards)
        {
            totalWeight += award.Weight;
        }

        List<KeyValuePair<int, int>> indexValuePair = new List<KeyValuePair<int, int>>();

        for (int i = 0; i < awards.Length; i++)
        {
            int value = (awards[i].Weight + 1) * Random.Range(0, totalWeight);

            indexValuePair.Add(new KeyValuePair<int, int>(i, value));
        }

        indexValuePair.Sort((kvp1, kvp2) => kvp2.Value - kvp1.Value);

        List<AwardConfig> list = new List<AwardConfig>();

        // Takes the top count scores, so the awards are distinct. A count above awards.Length
        // makes the indexValuePair lookup throw.
        for (int i = 0; i < count; i++)
        {
            var award = awards[indexValuePair[i].Key];
            list.Add(award);
        }

        return list;
    }

    /// <summary>
    /// 获得最终的加倍倍率，按权重结果可多选，每次选择是独立事件
    /// </summary>
    /// <param name="awards"></param>
    /// <param name="ignore"></param>
    /// <returns></returns>
    public static AwardConfig GetRandomAwardByMulti(AwardConfig[] awards, List<AwardConfig> ignore = null)
    {
        // Each index appears Weight times, so an award's chance is its weight over the total.
        // Weight 0 is never picked, and if every weight is 0 the list is empty and indexing
        // throws.
        List<int> ran = new List<int>();
        for (int i = 0; i < awards.Length; i++)
        {
            for (int j = 0; j < awards[i].Weight; j++)
            {
                ran.Add(i);
            }
        }

        var ret = ran[Random.Range(0, ran.Count)];

        if (ignore != null)
        {
            // Ignored awards are redrawn from the same list, matched with List.Contains.
            while (ignore.Contains(awards[ret]))
            {
                ret = ran[Random.Range(0, ran.Count)];
            }
        }

        return awards[ret];
    }

    public static int GetAwardIndexByWeight(AwardConfig[] awards)
    {
        var indexValuePair = CaculatWeight(awards);  

        // After the descending sort the first entry is the top scorer.
        return indexValuePair[0].Key;
    }

    public static AwardConfig GetAwardConfigByWeight(AwardConfig[] awards)
    {
        var indexValuePair = CaculatWeight(awards);

        return awards[indexValuePair[0].Key];
    }

    public static AwardConfig[] GetSortAwardByWeight(AwardConfig[] awards)
    {
        var indexValuePair = CaculatWeight(awards);

        List<AwardConfig> sortAward = new List<AwardConfig>();

        // Gives the full order by this draw's scores, highest first.
        indexValuePair.ForEach(x => sortAward.Add(awards[x.Key]));

        return sortAward.ToArray();
    }

    /// <summary>
    /// iphonex，xs，xr
    /// </summary>
    /// <returns></returns>
    public static bool IsIphoneXSeries()
    {
        string deviceType = WJUtils.GetDeviceType();
        // Exact string match against the listed model names.
        if (deviceType == "iPhoneX" ||
            deviceType == "iPhoneXS" ||
            deviceType == "iPhoneXSMax" ||
            deviceType == "iPhoneXR" ||
            deviceType == "iPhone11" ||
            deviceType == "iPhone11Pro" ||
            deviceType == "iPhone11ProMax"
            )
            return true;
        return false;
    }

    public static ParticleSystem CreatParticle(string pName, Transform parent)
    {
        var p = UnityEngine.Object.Instantiate<ParticleSystem>(Resources.Load<ParticleSystem>("Particles/" + pName), parent);
        // The copy is destroyed after main.duration seconds, which cuts off any particles still
        // alive then.
        UnityEngine.Object.Destroy(p.gameObject, p.main.duration);

        return p;
    }

    public static void Vibrate(int intensity = 1)
    {
        // Haptics play only when the vibration setting is on.
        if (GameData.GetVibrate())
        {
            WJUtils.PlayUIImpactFeedback(intensity);
        }
    }

    public static bool CheckDeadObjectSpeed(Vector2 selfVelocity, Vector2 targetVelocity, Vector2 relativeVelocity)
    {
        // Opposed directions (negative dot) need only the target and relative speeds above the
        // threshold. Otherwise the target must also be faster than self, so self 5 and target 4 in
        // the same direction fails.
        if (Vector2.Dot(selfVelocity, targetVelocity) < 0)
        {
            return targetVelocity.magnitude > GameSetting.RelativeSpeedThredhold && relativeVelocity.magnitude > GameSetting.RelativeSpeedThredhold;
        }
        else
        {
            return targetVelocity.magnitude > GameSetting.RelativeSpeedThredhold && relativeVelocity.magnitude > GameSetting.RelativeSpeedThredhold && targetVelocity.magnitude > selfVelocity.magnitude;
        }
    }
}
