/*
 * Drives the running game through Game command strings and checks the settings menu. The header
 * button highlights its tab, opens the menu and sets time scale 0, and closing restores 1. Saved
 * toggle values load from the prefs text given to Start and are written back when tapped.
 * Switching every toggle off stops slow motion, camera shake, music, sounds and damage particles.
 * Screens are compared as indented text trees, so the spaces in expected strings matter.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class SettingsTests
{
    /// <summary>
    /// Prefix of the toggle paths; a toggle name appended to it, such as "MusicToggle", forms a tap
    /// target.
    /// </summary>
    private const string Settings = "Canvas/SettingsMenu/SettingsContent/";

    [Fact]
    public void SettingsButtonHighlightsItselfOpensTheMenuAndPauses()
    {
        // The body runs only when NewRun returns false; on true the test ends without asserting
        // anything.
        if (NewRun()) return;
        var game = Start();

        var screen = game.Do("tap Canvas/Header/SettingsButton", "show");
        // The newline and four spaces make the two buttons siblings in the shown tree, so the
        // check fails if the highlight moves to the wrong tab.
        Assert.Contains("WeaponsButton [TabNormal]\n    SettingsButton [TabHighlighted]", screen);
        Assert.Contains("SettingsMenu", screen);
        Assert.Contains("time scale: 0", screen);

        screen = game.Do("tap Canvas/SettingsMenu/CloseButton", "show");
        Assert.Contains("WeaponsButton [TabHighlighted]\n    SettingsButton [TabNormal]", screen);
        Assert.DoesNotContain("SettingsMenu", screen);
        Assert.Contains("time scale: 1", screen);
    }

    [Fact]
    public void ClosingTheMenuEndsTheSlowMotionItPausedAndTheNextOneStarts()
    {
        if (NewRun()) return;
        var game = Start();
        var music = GameObject.FindObjectOfType<MusicManager>().GetComponent<AudioSource>();
        // Tapping weapon 4 after half a second sets off slow motion; the loop waits in 0.02 steps,
        // at most 120 times (2.4 seconds), until the time scale leaves 1.
        game.Do("wait 0.5", "tap " + Weapons + "4");
        for (var i = 0; i < 120 && Time.timeScale == 1; i++) game.Do("wait 0.02");

        // Opening and closing the menu while slowed must end the slow motion rather than resume it
        // at 0.1.
        game.Do("tap Canvas/Header/SettingsButton", "tap Canvas/SettingsMenu/CloseButton");

        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, music.pitch);
        // A later slow motion must still start: waiting again reaches the 0.1 time scale.
        for (var i = 0; i < 120 && Time.timeScale == 1; i++) game.Do("wait 0.02");
        Assert.Equal(.1f, Time.timeScale);
    }

    [Fact]
    public void TogglesShowTheSavedSettingsAndSaveTheirTaps()
    {
        if (NewRun()) return;
        // Each setting is saved as 0, so all five toggles load off and no music sound is printed
        // at start.
        var game = Start("CamShakeEnabled=0\nMusicEnabled=0\nSoundEnabled=0\nSlowmoEnabled=0\nBloodEnabled=0");
        Assert.DoesNotContain("sound: Music", game.Printed);

        var screen = game.Do("tap Canvas/Header/SettingsButton", "show");
        Assert.Equal(5, Count(screen, "Toggle off"));
        Assert.Contains("sound: Music", game.Do("tap " + Settings + "MusicToggle"));

        // Replay starts a new game from the saved prefs, so this shows the tap was stored: music
        // prints first and only the music toggle reads on.
        var again = Replay(game.Prefs, "tap Canvas/Header/SettingsButton", "show");
        Assert.StartsWith("sound: Music", again);
        Assert.Contains("MusicToggle on\n      SoundToggle off", again);
    }

    [Fact]
    public void SettingsSwitchedOffTakeEffectAtOnce()
    {
        if (NewRun()) return;
        var game = Start();
        game.Do("tap Canvas/Header/SettingsButton");
        foreach (var toggle in new[] { "CameraShakeToggle", "MusicToggle", "SoundToggle", "SlowmoToggle", "BloodToggle" })
            game.Do("tap " + Settings + toggle);
        game.Do("tap Canvas/SettingsMenu/CloseButton", "wait 0.5");
        var camera = Camera.main.transform;
        // Camera rest position, head texture and printed length are taken before spawning, so
        // later output and changes are measured against them.
        var rest = camera.position;
        var texture = Get<SpriteRenderer>("Level1Ragdoll(Clone)/Head").sprite.texture;
        var slowed = false;
        var from = game.Printed.Length;

        game.Do("tap " + Weapons + "3", "wait 0.5", "tap " + Weapons + "4");
        for (var i = 0; i < 120; i++)
        {
            game.Do("wait 0.02");
            // Any frame with time scale below 1 or the camera off its rest x or y marks the run as
            // affected; z is not compared.
            slowed |= Time.timeScale < 1 || camera.position.x != rest.x || camera.position.y != rest.y;
        }

        Assert.False(slowed);
        Assert.False(GameObject.FindObjectOfType<MusicManager>().GetComponent<AudioSource>().isPlaying);
        Assert.DoesNotContain("sound:", game.Printed.Substring(from));
        // Diamond particles must still appear while damage particles stay at zero.
        Assert.True(Particles("DiamondParticles") > 0);
        Assert.Equal(0, Particles("DamageParticles"));
        // The head texture keeps transparent pixels, and no visible pixel has a red channel below
        // 1.
        Assert.Contains(texture.GetPixels(), p => p.a == 0);
        Assert.DoesNotContain(texture.GetPixels(), p => p.r < 1 && p.a > 0);
    }

    [Fact]
    public void MusicLivesOnAcrossAReset()
    {
        if (NewRun()) return;
        var game = Start();
        // Single throws unless exactly one root is named Music, so both lookups also check that
        // the reset adds no second one.
        var music = PlayerLoop.Roots.Single(o => o.name == "Music");

        game.Do("tap Canvas/ResetButton", "wait 0.5");

        // The same reference means the reset kept the existing object instead of creating a new
        // one.
        Assert.Same(music, PlayerLoop.Roots.Single(o => o.name == "Music"));
        Assert.True(music.GetComponent<AudioSource>().isPlaying);
    }
}
