/*
 * Checks GameData's saved values directly, without launching the game: coin changes and their
 * listener, the forward-only level index, and login days counted per calendar day.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameDataTests : GameTest
{
    [Fact]
    public void CoinsTakeADeltaOrAReplacementAndListenersGetTheTotal()
    {
        var totals = new List<int>();
        GameData.OnCoinUpdate = (total, from) => totals.Add(total);
        try
        {
            GameData.SetCoin(50);
            GameData.SetCoin(-20);
            // Passing false replaces the total instead of adding to it: 50, then 50 - 20 = 30,
            // then 7.
            GameData.SetCoin(7, null, false);
        }
        finally
        {
            // The static listener is cleared even on failure so it cannot reach later tests.
            GameData.OnCoinUpdate = null;
        }
        Assert.Equal(new[] { 50, 30, 7 }, totals);
        Assert.Equal(7, GameData.GetCoin());
    }

    [Fact]
    public void TheLevelIndexOnlyMovesForward()
    {
        GameData.SetLevelIndex(2);
        GameData.SetLevelIndex(1);
        Assert.Equal(2, GameData.GetLevelIndex());
    }

    [Fact]
    public void LoginDaysCountDaysNotLaunches()
    {
        GameData.SetLogin();
        GameData.SetLogin();
        Assert.Equal(1, GameData.GetLoginDays());

        DateTime yesterday = DateTime.Now.AddDays(-1);
        // Moving the saved login date to yesterday makes the next login count as a new day.
        PlayerPrefs.SetString("LoginDate", string.Format("{0}-{1}-{2}", yesterday.Year, yesterday.Month, yesterday.Day));
        GameData.SetLogin();
        Assert.Equal(2, GameData.GetLoginDays());
    }
}
