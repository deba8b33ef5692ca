/*
 * Checks the weapon menu: its open button toggles the expanded state, tapping a weapon button
 * spawns that weapon and collapses the menu, and locked weapons are bought with saved diamonds.
 * Spawned objects are found by their (Clone) names among the scene roots. Replay reruns the game
 * from the saved prefs to show that a purchase persists.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class WeaponMenuTests
{
    [Fact]
    public void OpenMenuButtonExpandsAndClosesTheMenu()
    {
        if (NewRun()) return;
        var game = Start();

        Assert.Contains("Menu (Expanded)", game.Do("tap Canvas/Menu/OpenMenuButton", "show"));
        Assert.DoesNotContain("(Expanded)", game.Do("tap Canvas/Menu/OpenMenuButton", "show"));
    }

    [Fact]
    public void WeaponButtonSpawnsItsWeaponUpToTen()
    {
        if (NewRun()) return;
        var game = Start();
        game.Do("tap Canvas/Menu/OpenMenuButton", "tap " + Weapons + "4");

        var anvil = PlayerLoop.Roots.Single(o => o.name == "Anvil(Clone)");
        // The anvil spawns at x 0 with y between 5.9 and 6.
        Assert.Equal(0, anvil.transform.position.x);
        Assert.InRange(anvil.transform.position.y, 5.9f, 6);
        Assert.DoesNotContain("(Expanded)", game.Show());

        // The anvil plus nine balls make ten weapons, so all 15 buttons show as disabled and the
        // eleventh tap spawns nothing: 9 balls remain.
        for (var i = 0; i < 9; i++) game.Do("tap " + Weapons + "3");
        Assert.Equal(15, Count(game.Show(), "WeaponDisabled"));
        game.Do("tap " + Weapons + "3");
        Assert.Equal(9, PlayerLoop.Roots.Count(o => o.name == "Ball(Clone)"));
    }

    [Fact]
    public void LockedWeaponIsBoughtWithDiamondsAndStaysUnlocked()
    {
        if (NewRun()) return;
        var game = Start("DiamondCurrency=350");

        // The pistol costs 300, so 350 leaves 50 and its lock overlay is removed; the buying tap
        // spawns no pistol.
        var screen = game.Do("tap " + Weapons + "7", "show");

        Assert.Contains("CurrencyView \"50<sprite=0>\"", screen);
        Assert.Null(Program.Find(Weapons + "7/WeaponLocked"));
        Assert.True(WeaponManager.IsWeaponUnlocked(GameManager.WeaponType.Pistol));
        Assert.DoesNotContain("Pistol(Clone)", screen);
        // After replaying from prefs the balance is still 50, and tapping the unlocked button now
        // spawns a pistol at the root of the tree.
        var again = Replay(game.Prefs, "tap " + Weapons + "7", "show");
        Assert.Contains("CurrencyView \"50<sprite=0>\"", again);
        Assert.Contains("WeaponImage [Pistol]\n          WeaponButton(Clone)", again);
        Assert.Contains("\nPistol(Clone)", again);
    }

    [Fact]
    public void TooFewDiamondsLeaveTheWeaponLocked()
    {
        if (NewRun()) return;
        var game = Start("DiamondCurrency=250");

        var screen = game.Do("tap " + Weapons + "7", "show");

        // 250 is below the 300 price, so both the balance and the lock stay unchanged.
        Assert.Contains("CurrencyView \"250<sprite=0>\"", screen);
        Assert.NotNull(Program.Find(Weapons + "7/WeaponLocked"));
        Assert.DoesNotContain("Pistol(Clone)", screen);
    }
}
