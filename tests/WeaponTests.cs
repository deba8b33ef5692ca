/*
 * Spawns each weapon by button index in a game started with the Unlocked prefs and checks its
 * motion and its effect on the ragdoll. Spawn waits half a second, taps the weapon button, then
 * waits the given seconds, so the times in each test count from the tap. Most tests then require
 * damage particles. Gun tests count bullets, muzzle flashes and a single firing sound, while the
 * rocket, bomb, piston and chainsaw tests follow their timed behaviour.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class WeaponTests
{
    /// <summary>
    /// Returns the game so callers can keep advancing time; seconds 0 leaves the weapon just
    /// spawned.
    /// </summary>
    private static Game Spawn(int weapon, float seconds)
    {
        var game = Start(Unlocked);
        game.Do("wait 0.5", "tap " + Weapons + weapon, $"wait {seconds}");
        return game;
    }

    [Theory]
    [InlineData(0, "Pickaxe")]
    [InlineData(1, "Sledgehammer")]
    public void HammerFallsOntoTheRagdollWithItsCentreOfMass(int weapon, string name)
    {
        if (NewRun(weapon, name)) return;
        Spawn(weapon, 1.5f);

        var hammer = Spawned(name);
        // Both hammers must use a centre of mass of (0.3, 0) and end below y 0 after 1.5 seconds.
        Assert.Equal(new Vector2(.3f, 0), hammer.GetComponent<Rigidbody2D>().centerOfMass);
        Assert.True(hammer.transform.position.y < 0);
        Assert.True(Particles("DamageParticles") > 0);
    }

    [Theory]
    [InlineData(5, "Sawblade")]
    [InlineData(12, "Sword")]
    public void SawbladeSpinsAndSwordTurnsAsTheyFall(int weapon, string name)
    {
        if (NewRun(weapon, name)) return;
        Spawn(weapon, 1.5f);

        // A rotation other than 0 shows the body turned while falling.
        Assert.NotEqual(0, Spawned(name).GetComponent<Rigidbody2D>().rotation);
        Assert.True(Particles("DamageParticles") > 0);
    }

    [Fact]
    public void AirplaneIsPushedIntoTheRagdoll()
    {
        if (NewRun()) return;
        Spawn(2, .5f);

        Assert.True(Spawned("Airplane").transform.position.x < 0);
        Assert.True(Particles("DamageParticles") > 0);
    }

    [Theory]
    [InlineData(7, "Pistol", 1.2f, 1)]
    [InlineData(8, "Shotgun", 1.2f, 3)]
    [InlineData(9, "AssaultRifle", 1.5f, 3)]
    [InlineData(10, "Machinegun", .5f, 4)]
    public void GunFiresBulletsThatHitTheRagdoll(int weapon, string name, float seconds, int bullets)
    {
        if (NewRun(weapon, name, seconds, bullets)) return;
        var game = Spawn(weapon, 0);
        var muzzle = Spawned(name).transform.Find("Muzzle").GetComponent<SpriteRenderer>();
        var flashed = false;
        // The loop runs seconds * 60 steps of 0.01 seconds each; for the pistol, 1.2 gives 72
        // steps, or 0.72 seconds.
        for (var i = 0; i < seconds * 60; i++)
        {
            game.Do("wait 0.01");
            // The flash can show on only some frames, so it is sampled every step and any hit is
            // kept; a null sprite counts as no flash.
            flashed |= muzzle.sprite?.name == "MuzzleFlash";
        }

        var fired = PlayerLoop.Roots.Where(o => o.name == "Bullet(Clone)").ToList();
        Assert.Equal(bullets, fired.Count);
        Assert.All(fired, b => Assert.True(b.GetComponent<Rigidbody2D>().velocity.x > 0));
        Assert.True(flashed);
        // Exactly one firing sound is printed even when several bullets fly, such as the
        // machinegun's 4.
        Assert.Equal(1, Count(game.Printed, "sound: " + name));
        // Half a second more gives the bullets time to reach the ragdoll.
        game.Do("wait 0.5");
        Assert.True(Particles("DamageParticles") > 0);
    }

    [Fact]
    public void RocketLauncherFiresItsRocketThatExplodesAndReloads()
    {
        if (NewRun()) return;
        var game = Spawn(11, 1);
        var rocket = PlayerLoop.Roots.Single(o => o.name == "RocketLauncher_Rocket");
        var sprite = rocket.GetComponent<SpriteRenderer>();
        var explosion = "";
        // The loop runs until the rocket is destroyed, collecting each explosion frame name; the
        // inner check skips the step on which it has just been destroyed.
        while (rocket)
        {
            game.Do("wait 0.01");
            if (rocket && sprite.sprite.name.StartsWith("Explosion")) explosion += sprite.sprite.name;
        }

        Assert.Contains("Explosion0", explosion);
        Assert.Contains("Explosion1", explosion);
        Assert.Contains("sound: Explosion", game.Printed);
        // At least 3 * 300, or 900, damage particles must exist once the rocket is gone.
        Assert.True(Particles("DamageParticles") >= 3 * 300);
        game.Do("wait 2");
        // Two seconds later a new rocket sits on the launcher again.
        Assert.NotNull(Program.Find("RocketLauncher(Clone)/RocketLauncher_Rocket(Clone)"));
    }

    [Fact]
    public void BombExplodesAfterItsTime()
    {
        if (NewRun()) return;
        // At 2.9 seconds nothing has exploded; 0.3 more, 3.2 in all, must bring exactly one
        // explosion, at least 270 more damage particles and no bomb.
        var game = Spawn(6, 2.9f);
        var damage = Particles("DamageParticles");
        Assert.DoesNotContain("sound: Explosion", game.Printed);

        game.Do("wait 0.3");

        Assert.Equal(1, Count(game.Printed, "sound: Explosion"));
        Assert.True(Particles("DamageParticles") >= damage + 3 * 90);
        Assert.Null(Spawned("Bomb"));
    }

    [Fact]
    public void PistonPushesBackAndForthEveryTwoSeconds()
    {
        if (NewRun()) return;
        var game = Spawn(13, 1);
        var piston = Spawned("Piston").transform;

        // The piston alternates between x -0.8 and -4 every two seconds, compared exactly.
        Assert.Equal(-.8f, piston.position.x);
        Assert.True(Particles("DamageParticles") > 0);
        game.Do("wait 2");
        Assert.Equal(-4f, piston.position.x);
        game.Do("wait 2");
        Assert.Equal(-.8f, piston.position.x);
    }

    [Fact]
    public void ChainsawPlaysItsLoop()
    {
        if (NewRun()) return;
        var game = Spawn(14, 1.5f);

        Assert.Contains("sound: Chainsaw", game.Printed);
        Assert.True(Particles("DamageParticles") > 0);
    }
}
