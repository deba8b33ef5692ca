using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class LevelTests
{
    // Taps the reset button; + for each reset that showed an ad, - for each that did not
    private static string Resets(Game game, int count) =>
        string.Concat(Enumerable.Range(0, count).Select(_ => game.Do("tap Canvas/ResetButton").Contains("ad: video") ? "+" : "-"));

    [Fact]
    public void LevelsTabShowsEachLevelAndWeaponsTabGoesBack()
    {
        if (NewRun()) return;
        var game = Start();

        var screen = game.Do("tap Canvas/Menu/ContentPanel/LevelsTab", "show");
        Assert.DoesNotContain("WeaponScrollView", screen);
        Assert.Equal(3, Count(screen, "LevelButton(Clone)"));
        Assert.Contains("LevelImage [Level1Background]\n            RagdollImage [Level1RagdollPreview]\n          LevelButton", screen);
        Assert.Contains("LevelImage [Level3Background]\n            RagdollImage [Level3RagdollPreview]\n" +
                        "            LevelLocked\n              Text \"2000<sprite=0>\"", screen);

        screen = game.Do("tap Canvas/Menu/ContentPanel/WeaponsTab", "show");
        Assert.Contains("WeaponScrollView", screen);
        Assert.DoesNotContain("LevelScrollView", screen);
    }

    [Fact]
    public void LockedLevelIsBoughtWithEnoughDiamonds()
    {
        if (NewRun()) return;
        var game = Start("DiamondCurrency=1200");
        game.Do("tap Canvas/Menu/ContentPanel/LevelsTab", "tap " + Levels + "2");
        Assert.NotNull(Program.Find(Levels + "2/LevelLocked"));
        Assert.Equal(1200, Currency);

        game.Do("tap " + Levels + "1");

        Assert.Null(Program.Find(Levels + "1/LevelLocked"));
        Assert.Equal(200, Currency);
        var again = Replay(game.Prefs, "tap Canvas/Menu/ContentPanel/LevelsTab", "show");
        Assert.Contains("RagdollImage [Level2RagdollPreview]\n          LevelButton", again);
        Assert.Contains("CurrencyView \"200<sprite=0>\"", again);
    }

    [Fact]
    public void SelectedLevelReloadsTheSceneWithItsRagdoll()
    {
        if (NewRun()) return;
        var game = Start("Level2Unlocked=1");
        game.Do("wait 0.5", "tap " + Weapons + "4", "wait 1");
        for (var i = 0; i < 9; i++) game.Do("tap " + Weapons + "3");
        Assert.Equal(.1f, Time.timeScale);
        Assert.Contains("WeaponDisabled", game.Show());
        var currency = Currency;

        var screen = game.Do("tap Canvas/Menu/ContentPanel/LevelsTab", "tap " + Levels + "1", "show");

        Assert.Contains("Level2Background(Clone)\nLevel2Ragdoll(Clone)\n  Head", screen);
        Assert.DoesNotContain("Level1", screen);
        Assert.DoesNotContain("WeaponDisabled", screen);
        Assert.Contains("time scale: 1", screen);
        Assert.Contains($"DiamondCurrency={currency}", File.ReadAllText(game.Prefs));
        Assert.Contains("Anvil(Clone)", game.Do("tap " + Weapons + "4", "tap Canvas/ResetButton", "show", "tap " + Weapons + "4", "show"));
        Assert.Contains("Level2Ragdoll(Clone)", game.Show());
    }

    [Theory]
    [InlineData("", "--+--+")]
    [InlineData("AdsEnabled=0", "------")]
    public void EveryThirdResetShowsAnAdWhileAdsAreEnabled(string prefs, string ads)
    {
        if (NewRun(prefs, ads)) return;
        var game = Start(prefs);

        Assert.Equal(ads, Resets(game, 6));
    }

    [Fact]
    public void RewardedVideoPaysDiamondsAndPutsOffTheNextAd()
    {
        if (NewRun()) return;
        var game = Start();
        Assert.Null(Program.Find("Canvas/RewardedVideoButton/DisabledPanel"));

        Assert.Contains("ad: rewardedVideo", game.Do("tap Canvas/RewardedVideoButton"));
        Assert.Equal(1500, Currency);
        Assert.Equal("----+", Resets(game, 5));
    }

    [Fact]
    public void IapMenuOpensAndClosesAndMoreGamesOpensTheStore()
    {
        if (NewRun()) return;
        var game = Start();

        Assert.Contains("  IAPMenu\n    CloseButton", game.Do("tap Canvas/IAPButton", "show"));
        Assert.DoesNotContain("IAPMenu", game.Do("tap Canvas/IAPMenu/CloseButton", "show"));
        Assert.Equal("open URL: market://search?q=Sellador\n", game.Do("tap Canvas/MoreGamesButton"));
    }
}
