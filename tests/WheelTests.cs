// The reward wheel, and the rule it picks prizes by.
using System.Linq;
using UnityEngine;
using VALRABEX.Plugins.RewardSpin;
using Xunit;

public class WheelTests
{
    [Fact]
    public void TheWheelStopsOnAPrizeAndPaysItsGold()
    {
        Game.Start();
        Game.Click("allyTeamButton", "spinButton");
        // The spin screen does not show a usable earn button.
        Assert.False(Game.Shown("earnMoneyButton") && Example.Host.Find<UnityEngine.UI.Image>("earnMoneyButton").Single().enabled);
        Game.Click("startSpinButton");
        // 11 s lets the wheel stop. Gold is then 500 plus the count of the prize at itemNumber,
        // the label matches, and the start button is hidden.
        Game.Wait(11);
        var spin = RewardSpinScript.instance;
        Assert.Equal(500 + spin.spinWheelSetup.rewardsList[spin.itemNumber].count, Game.Data.gold);
        Assert.Equal(Game.Data.gold.ToString(), Game.Text("gold"));
        Assert.False(Game.Shown("startSpinButton"));
    }

    [Fact]
    public void APrizeIsPickedByTheRangesOfTheChancesAndAZeroChanceNever()
    {
        var setup = ScriptableObject.CreateInstance<SpinWheelSetup>();
        // Chances 0, 3, 0, 1 give item 1 three quarters of the total: about 300 of 400 picks,
        // checked within 240–360. Items 0 and 2, with zero chance, never come up.
        setup.rewardsList = new[] { 0, 3, 0, 1 }.Select(c => new RewardItem { count = 10, chance = c }).ToArray();
        var picks = Enumerable.Range(0, 400).Select(_ => setup.GetRandItem()).ToList();
        Assert.DoesNotContain(0, picks);
        Assert.DoesNotContain(2, picks);
        Assert.InRange(picks.Count(p => p == 1), 240, 360);
    }
}
