/*
 * Xunit tests that drive the player ship through the statically imported Play helpers. Each test
 * opens scene 2 (or scene 0 for a hand-built rig) with Open, feeds touches, taps or mouse state,
 * and advances time with Engine.Frame or Engine.Run. It then checks the objects found by Named,
 * One and Count, and the sounds counted by Played. Together the tests cover steering, firing and
 * energy, bullet bounces, health and game over, pickups, the essence frog and mouse steering.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class Ship {
    [Fact]
    public void StickOnTheLeftHalfTurnsTheShipThatAlwaysThrusts() {
        // Two touches on the left half, moving from x 300 to 400, drag to the right, so the ship's
        // up vector should end up pointing along +x.
        Open(2);
        Host.Touch(300, 500);
        Host.Touch(400, 500);
        Engine.Frame();
        Assert.True(Player.up.x > 0.99f);
        Assert.NotNull(Named("Stick"));
        float x = Player.position.x;
        // No further input is given, yet the ship moves more than 0.5 units along x in 0.5 s, so
        // it thrusts on its own.
        Engine.Run(0.5f);
        Assert.True(Player.position.x > x + 0.5f);
        // Touch with no arguments ends the touch, and the stick must disappear with it.
        Host.Touch();
        Assert.Null(Named("Stick"));
        // A drag on the right half, from y 500 to 900, neither turns the ship nor creates a stick.
        Host.Touch(1500, 500);
        Host.Touch(1500, 900);
        Assert.True(Player.up.x > 0.99f);
        Assert.Null(Named("Stick"));
    }

    [Fact]
    public void FireSpendsEnergyOnABulletWithRecoilAndTheBarShowsEnergy() {
        Open(2);
        var ship = One<eye>();
        // Right after opening, the fire button reports that it is not interactable; after one
        // second of play a tap succeeds.
        Assert.Equal("Fire is not interactable", Host.Tap("Fire"));
        Engine.Run(1);
        float energy = ship.essence;
        Tap("Fire");
        // The accepted range lets the energy fall by anything from 0.9 to 1 for one shot.
        Assert.InRange(ship.essence, energy - 1, energy - 0.9f);
        Assert.InRange(Vector2.Distance(ship.firePoint.position, One<PlayerBullet>().transform.position), 0, 1);
        // A negative y velocity after firing is the recoil the test name refers to.
        Assert.True(ship.GetComponent<Rigidbody2D>().velocity.y < 0);
        Assert.Equal(1, Played("shoot"));
        Engine.Run(3);
        Assert.True(Named("Energy").GetComponent<Image>().fillAmount >= 1);
    }

    [Fact]
    public void BulletDealsDamagePlusBouncesAndEndsOnTheThirdBounce() {
        Open(2);
        Quiet();
        // Two copies of the first enemy prefab are placed at x -10 and 10, height 12, with their
        // enemyM components disabled.
        var enemies = new[] { -10, 10 }.Select(x => Spawn(One<WaveSpawner>().enemy[0], new Vector3(x, 12))).ToList();
        enemies.ForEach(e => e.GetComponent<enemyM>().enabled = false);
        // The two-second wait matters because the enemy test in Waves shows a spawned enemy's
        // collider staying off for about 1.9 s.
        Engine.Run(2);
        Shoot(enemies[0]);
        Engine.Frame();
        // An unbounced bullet does not kill, it only knocks the enemy upward.
        Assert.True(enemies[0] != null);
        Assert.True(enemies[0].GetComponent<Rigidbody2D>().velocity.y > 1);

        AudioSource.played.Clear();
        // A bullet spawned at x 23.4 comes out doubled in scale with one collision sound after a
        // frame, which the test name counts as a bounce.
        var bullet = Spawn(One<eye>().bullet, new Vector3(23.4f, 0));
        Engine.Frame();
        Assert.Equal(2, bullet.transform.localScale.x);
        Assert.Equal(1, Played("collision"));
        // Placed on the second enemy, the bounced bullet kills it within 0.1 s and is destroyed as
        // well.
        bullet.transform.position = enemies[1].transform.position;
        Engine.Run(0.1f);
        Assert.True(enemies[1] == null);
        Assert.True(bullet == null);

        bullet = Spawn(One<eye>().bullet, new Vector3(23.4f, 0));
        // Each pass spends a frame at x 23.4 and a frame at x 10. The non-null check at the start
        // of each pass shows the bullet survives the first two bounces and is gone only after the
        // third.
        for (int bounce = 1; bounce <= 3; bounce++) {
            Assert.True(bullet != null);
            Engine.Frame();
            bullet.transform.position = new Vector3(10, 0);
            Engine.Frame();
            bullet.transform.position = new Vector3(23.4f, 0);
        }
        Assert.True(bullet == null);
    }

    [Fact]
    public void HitsTakeIconsAndFlashThenDeathShowsGameOverAndSavesTheScore() {
        Open(2);
        Quiet();
        var health = One<playerHealthManager>();
        // Health starts at 3 and two back-to-back hits leave 2 with one hurt sound, so the
        // immediate second hit has no effect.
        health.Hit();
        health.Hit();
        Assert.Equal(2, health.health);
        Assert.Null(Named("Health3"));
        Assert.Equal(Color.white, Camera.main.backgroundColor);
        Assert.Equal(1, Played("playerHurt"));
        Engine.Run(0.25f);
        // The white background lasts under 0.25 s before it returns to black.
        Assert.Equal(Color.black, Camera.main.backgroundColor);
        Spawn(Heart, Player.position);
        Engine.Frame();
        Assert.Equal(3, health.health);
        Assert.NotNull(Named("Health3"));
        Assert.Equal(1, Played("heal"));
        // Hits spaced 0.25 s apart each count, so three of them take health from 3 to 0.
        for (int i = 0; i < 3; i++) { health.Hit(); Engine.Run(0.25f); }
        Assert.Null(Named("player"));
        Assert.NotNull(Named("OverCanvas"));
        Assert.Null(Named("Stick"));
        Assert.Null(Named("PauseCanvas"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(100, PlayerPrefs.GetFloat("highscore"));
    }

    [Fact]
    public void HighScoreIsSavedOnlyWhenBeaten() {
        // With autopause set and a stored high score of 500, forcing health to 0 still ends the
        // game, but the 500 is kept and no pause canvas appears.
        Open(2, ("autopause", 1));
        PlayerPrefs.SetFloat("highscore", 500);
        One<playerHealthManager>().health = 0;
        Engine.Run(0.1f);
        Assert.Equal(500, PlayerPrefs.GetFloat("highscore"));
        Assert.Null(Named("PauseCanvas"));
    }

    [Fact]
    public void PickupsWaitWhileHealthOrEnergyIsFull() {
        Open(2);
        var drop = Spawn(One<essenceFrogScript>().essence, Player.position);
        var heart = Spawn(Heart, Player.position);
        var ship = One<eye>();
        // An energy of 3 counts as full here, just as health 3 does, so neither pickup is
        // consumed.
        ship.essence = 3;
        Engine.Frame();
        Assert.True(drop != null);
        Assert.True(heart != null);
        Assert.InRange(ship.essence, 3, 3.1f);
        Assert.Equal(3, One<playerHealthManager>().health);
    }

    [Fact]
    public void FrogDropsEssenceTurnsOnWallsAndEssenceFeedsTheShip() {
        Open(2);
        var frog = One<essenceFrogScript>();
        int drops = Count<essence>();
        Engine.Run(1);
        // The frog drops five or six essence in one second.
        Assert.InRange(Count<essence>() - drops, 5, 6);
        float up = frog.transform.up.y;
        // The frog at y 23.3 reaches a wall, which reverses the sign of its up.y, compared to 3
        // decimals.
        frog.transform.position = new Vector3(-10, 23.3f);
        Engine.Frame();
        Assert.Equal(-up, frog.transform.up.y, 3);
        var ship = One<eye>();
        ship.essence = 0;
        var essence = Spawn(frog.essence, Player.position);
        Engine.Frame();
        Assert.True(essence == null);
        Assert.InRange(ship.essence, 1, 1.1f);
        Assert.Equal(1, Played("essenceEat"));
    }

    [Fact]
    public void MouseSteeringTurnsTowardThePointerAndThrustsWhileHeld() {
        // Scene 0 is built by hand: a camera tagged MainCamera and a body with testingMovement,
        // its rb field set to a fresh Rigidbody2D and speed 100.
        Open(0);
        var cam = new GameObject("camera") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        var body = new GameObject("tester");
        var mover = body.AddComponent<testingMovement>();
        mover.rb = body.AddComponent<Rigidbody2D>();
        mover.speed = 100;
        // With the pointer at (1160, 540), one frame turns the body to face +x without moving it;
        // it only moves while mouseHeld is true.
        Input.mousePosition = new Vector3(1160, 540);
        Engine.Frame();
        Assert.True(body.transform.up.x > 0.99f);
        Assert.Equal(0, body.transform.position.x);
        Input.mouseHeld = true;
        Engine.Run(0.5f);
        Input.mouseHeld = false;
        Assert.True(body.transform.position.x > 1);
    }
}
