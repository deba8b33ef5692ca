/*
 * Checks the first screen of a fresh game and the handling of saved diamonds and a bad tap. The
 * shown tree must hold the level background, a ragdoll with head, body and legs, the header, a
 * zero currency view and 15 weapon buttons, 10 of them locked, with the pistol priced at 300. The
 * level list, settings, purchase menu and kill panel must not appear.
 */
using Xunit;
using static Game;

public class StartTests
{
    [Fact]
    public void StartShowsTheLevelTheMenuAndTheWeapons()
    {
        if (NewRun()) return;
        var game = Start();
        var screen = game.Show();

        Assert.Contains("sound: Music", game.Printed);
        Assert.Contains("Level1Background(Clone)", screen);
        Assert.Contains("Level1Ragdoll(Clone)\n  Head\n  Body\n  Legs\n", screen);
        Assert.Contains("  Header\n    WeaponsButton", screen);
        Assert.Contains("CurrencyView \"0<sprite=0>\"", screen);
        Assert.Equal(15, Count(screen, "WeaponButton(Clone)"));
        Assert.Equal(10, Count(screen, "WeaponLocked"));
        Assert.Contains("WeaponImage [Pistol]\n            WeaponLocked\n              Text \"300<sprite=0>\"", screen);
        foreach (var hidden in new[] { "LevelScrollView", "SettingsMenu", "IAPMenu", "RagdollKilledPanel" })
            Assert.DoesNotContain(hidden, screen);
    }

    [Fact]
    public void SavedDiamondsShowAndABadTapIsOneErrorLine()
    {
        if (NewRun()) return;
        var game = Start("DiamondCurrency=250");

        var printed = game.Do("tap Canvas/Nothing", "show");

        // A tap on a missing path prints output that starts with an error line, and "error"
        // appears exactly once, so the following show still runs and prints the 250 diamonds
        // loaded from prefs.
        Assert.StartsWith("error: ", printed);
        Assert.Equal(1, Count(printed, "error"));
        Assert.Contains("CurrencyView \"250<sprite=0>\"", printed);
    }
}
