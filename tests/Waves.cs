/*
 * Xunit tests for waves, enemies, bosses and asteroids, run through the same Play helpers. They
 * set WaveSpawner's static fields such as wave, enemiesKilled and bossIn by hand to reach a given
 * state, then advance time and check the HUD texts, tags, sounds and component state.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class Waves {
    [Fact]
    public void WaveNeedsItsKillsThenAdvancesWhenNoneAreLeftAndTheHudFollows() {
        Open(2);
        // Disabling the player's collider keeps the player from being hit for the whole 65 s.
        Player.GetComponent<Collider2D>().enabled = false;
        Engine.Run(65);
        // The clock text shows minutes and zero-padded seconds, so 65 s reads "1:05".
        Assert.Equal("1:05", Text("Time"));
        // Enemies still waiting in an enemyActivator are counted together with those already
        // tagged "enemy".
        Assert.InRange(Count<enemyActivator>() + Tagged("enemy").Length, 1, 4);
        Assert.Equal("KILL MOBS: 2", Text("ObjectiveText"));
        // Reaching wave 1's target of two kills changes the objective but keeps the wave at 1
        // until every tagged enemy is gone.
        WaveSpawner.enemiesKilled = 2;
        Engine.Frame();
        Assert.Equal("FINISH REMAINING MOBS", Text("ObjectiveText"));
        Assert.Equal("WAVE: 1", Text("Wave"));
        foreach (GameObject enemy in Tagged("enemy")) Object.Destroy(enemy);
        Engine.Run(0.1f);
        // Once the last enemy is destroyed, the wave advances, the score reads 200 and the target
        // rises from 2 to 3.
        Assert.Equal("WAVE: 2", Text("Wave"));
        Assert.Equal("SCORE: 200", Text("Score"));
        Assert.Equal("KILL MOBS: 3", Text("ObjectiveText"));
    }

    [Fact]
    public void EveryThirdWaveBringsTheNextBossInTurnAndNoEnemies() {
        Open(2);
        Quiet();
        One<WaveSpawner>().enabled = true;
        // Waves 3, 6, 9 and 12 bring matrioszka, hooker, coward and then matrioszka again, with no
        // regular enemies. Between cases the boss is destroyed and bossIn is cleared by hand.
        foreach (var (boss, wave) in new[] { ("matrioszka", 3), ("hooker", 6), ("coward", 9), ("matrioszka", 12) }) {
            WaveSpawner.wave = wave;
            Engine.Run(3);
            Assert.Single(Tagged(boss));
            Assert.Empty(Tagged("enemy"));
            Object.Destroy(Tagged(boss)[0]);
            Engine.Frame();
            WaveSpawner.bossIn = false;
        }
    }

    [Fact]
    public void WaveCompletedIsTypedLetterByLetterThenErased() {
        Open(2);
        var text = Named("WaveCompleted").GetComponent<UnityEngine.UI.Text>();
        WaveSpawner.wave = 2;
        Engine.Run(0.5f);
        Assert.Equal("WAVE ", text.text.Substring(0, 5));
        // "WAVE 1 COMPLETED." has 17 characters with one keyboard sound each. The loop waits for
        // the 17th sound, with a cap of 200 frames.
        for (int i = 0; i < 200 && Played("keyboard") < 17; i++) Engine.Frame();
        Assert.Equal("WAVE 1 COMPLETED.", text.text);
        Engine.Run(1);
        Assert.Equal("", text.text);
    }

    [Fact]
    public void EnemiesGrowInChaseAndTheRangedOneShootsWithALaser() {
        Open(2);
        Quiet();
        var spawner = One<WaveSpawner>();
        var melee = Spawn(spawner.enemy[0], Player.position + new Vector3(10, 0));
        Engine.Frame();
        // On its first frame a spawned enemy has its collider and physics off. It is still below
        // scale 1 at 1.7 s, has its collider on by 1.9 s and then closes in on the player.
        Assert.False(melee.GetComponent<Collider2D>().enabled);
        Assert.False(melee.GetComponent<Rigidbody2D>().simulated);
        Engine.Run(1.7f);
        Assert.True(melee.transform.localScale.x < 1);
        Engine.Run(0.2f);
        Assert.True(melee.GetComponent<Collider2D>().enabled);
        float far = Vector2.Distance(melee.transform.position, Player.position);
        Engine.Run(1);
        Assert.True(Vector2.Distance(melee.transform.position, Player.position) < far);

        Object.Destroy(melee);
        Player.position = new Vector3(4, -4);
        // At wave 9 the ranged enemy has 3 health. It fires its first shot between 2.9 and 3.1 s
        // and its second within a further 1.2 s, with its laser ending at the player's y.
        WaveSpawner.wave = 9;
        var ranged = Spawn(spawner.enemy[1], Player.position + new Vector3(0, 3));
        Engine.Run(2.9f);
        Assert.Equal(3, ranged.GetComponent<enemyHealthManager>().health);
        Assert.Equal(0, Count<enemyBullet>());
        Engine.Run(0.2f);
        Assert.Equal(1, Count<enemyBullet>());
        Assert.Equal(1, Played("enemyShoot"));
        var laser = ranged.GetComponent<enemyS>().rayPos.GetComponent<LineRenderer>();
        Assert.Equal(Player.position.y, laser.positions[1].y, 3);
        Engine.Run(1.2f);
        Assert.Equal(2, Played("enemyShoot"));
        Assert.True(One<playerHealthManager>().health < 3);
    }

    [Fact]
    public void EnemiesDieAtZeroHealthWhenRammingAndOffTheMap() {
        Open(2);
        Quiet();
        var spawner = One<WaveSpawner>();
        // The three enemies start at y 10, 20 and 30; the one at 30 is gone after the run, which
        // the test name counts as off the map.
        var enemies = new[] { 10, 20, 30 }.Select(y => Spawn(spawner.enemy[0], new Vector3(0, y))).ToList();
        Engine.Run(2);
        // Two damage kills at this stage; the kill counts toward enemiesKilled and leaves exactly
        // one DestroyOverTime object.
        enemies[0].GetComponent<enemyHealthManager>().Hit(2);
        Engine.Frame();
        Assert.True(enemies[0] == null);
        Assert.Equal(1, WaveSpawner.enemiesKilled);
        Assert.Equal(1, Played("enemyKilled"));
        Assert.Equal(1, Count<DestroyOverTime>());
        // Ramming the player costs one health and still counts as a kill.
        enemies[1].transform.position = Player.position;
        Engine.Frame();
        Engine.Frame();
        Assert.True(enemies[1] == null);
        Assert.Equal(2, One<playerHealthManager>().health);
        Assert.Equal(2, WaveSpawner.enemiesKilled);
        Assert.True(enemies[2] == null);
    }

    [Fact]
    public void AsteroidsAreSpawnedWithShapeMassColourAndAnOutlineThatFollows() {
        Open(2);
        var rocks = Engine.Active().Select(g => g.GetComponent<asteroidShaper>()).Where(a => a != null).ToList();
        // Twenty asteroids are spawned, sized 1 to 3, 2 to 20 units from the origin, with mass
        // above 1 and outlines whose red channels are not all equal.
        Assert.Equal(20, rocks.Count);
        Assert.All(rocks, r => Assert.InRange(r.size, 1, 3));
        Assert.All(rocks, r => Assert.InRange(Vector2.Distance(r.transform.position, new Vector2(0, 0)), 2, 20));
        Assert.All(rocks, r => Assert.True(r.GetComponent<Rigidbody2D>().mass > 1));
        Assert.True(rocks.Select(r => r.GetComponent<LineRenderer>().startColor.r).Distinct().Count() > 1);
        var rock = rocks[0];
        rock.GetComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
        Engine.Run(0.5f);
        // After the rock moves, each rogi corner matches the LineRenderer point at the same index
        // on x, so the outline follows the body; rogi[0] lies left of its centre.
        Assert.All(rock.rogi.Select((corner, i) => (corner, i)),
            c => Assert.Equal(c.corner.position.x, rock.GetComponent<LineRenderer>().positions[c.i].x, 3));
        Assert.True(rock.rogi[0].position.x < rock.transform.position.x);
    }
}
