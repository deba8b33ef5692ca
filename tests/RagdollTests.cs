using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class RagdollTests
{
    private const string Head = "Level1Ragdoll(Clone)/Head";

    [Fact]
    public void HitDamagesTheLimbAndEarnsDiamonds()
    {
        if (NewRun()) return;
        var game = Start();
        var camera = Camera.main.transform;
        var rest = camera.position;
        var texture = Get<SpriteRenderer>(Head).sprite.texture;
        var shaken = false;

        game.Do("wait 0.5", "tap " + Weapons + "3");
        for (var i = 0; i < 90; i++)
        {
            game.Do("wait 0.02");
            shaken |= camera.position.x != rest.x || camera.position.y != rest.y;
        }

        Assert.Contains("sound: Hit", game.Printed);
        Assert.True(shaken);
        Assert.Equal(rest.y, camera.position.y);
        Assert.True(Particles("DamageParticles") > 10);
        Assert.True(Currency > 0);
        Assert.Equal(Particles("DiamondParticles"), Currency);
        Assert.Contains(texture.GetPixels(), p => p.r >= .5f && p.r <= .9f && p.g <= .1f);
        Assert.NotNull(Program.Find(Head));
    }

    [Fact]
    public void LimbDiesBelowZeroHealth()
    {
        if (NewRun()) return;
        var game = Start();
        var joint = Get<Joint2D>(Head);

        game.Do("wait 0.5", "tap " + Weapons + "4");
        for (var i = 0; i < 120 && Program.Find(Head) != null; i++) game.Do("wait 0.02");

        Assert.Null(Program.Find(Head));
        Assert.False(joint.enabled);
        Assert.Equal(.1f, Time.timeScale);
        Assert.Contains("sound: LimbRemoved", game.Printed);
        Assert.True(Particles("LimbDeathParticles") >= 1000);
        Assert.Equal(new Color(.9f, .7f, .6f), Get<ParticleSystem>("LimbDeathParticles").startColor);
        Assert.True(Currency >= 50);
        game.Do("wait 6");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("\n  Head\n", game.Show());
    }

    [Fact]
    public void RagdollIsKilledWithItsLastLimbAndTheLevelResets()
    {
        if (NewRun()) return;
        var game = Start();

        var screen = game.Do("tap " + Weapons + "4", "wait 6", "show");

        Assert.Contains("Level1Ragdoll(Clone)\nAnvil(Clone)", screen);
        Assert.Contains("RagdollKilledPanel", screen);
        Assert.Equal(Particles("DiamondParticles") + 100, Currency);
        screen = game.Do("tap Canvas/RagdollKilledPanel/ResetButton", "show");
        Assert.Contains("Level1Ragdoll(Clone)\n  Head\n  Body\n  Legs\n", screen);
        Assert.DoesNotContain("RagdollKilledPanel", screen);
    }
}
