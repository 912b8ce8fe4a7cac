/*
 * Drives each of the three bosses, and a boss's arrival, through scene 2 with the Play helpers. A
 * boss is placed beside a still ship on a cleared field, frames are stepped, and the checks read
 * health, objective text, counted sound names and the wave number. Play.Open clears the list of
 * played sounds, so each count runs from the scene's opening.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class Bosses {
    /// <summary>
    /// Open resets the scene, prefs and statics, and Quiet clears the field and stops the spawner,
    /// so the boss at that index stands alone, x and y units from the ship.
    /// </summary>
    static GameObject Boss(int index, float x, float y) {
        Open(2);
        Quiet();
        return Spawn(One<WaveSpawner>().boss[index], Player.position + new Vector3(x, y));
    }

    // A boss's end: the wave advances with "ohNo", and one heart is left.
    static void EndedTheWave() {
        Assert.Equal(2, WaveSpawner.wave);
        Assert.Equal(1, Played("ohNo"));
        Assert.Equal(1, Count<heartPickup>());
    }

    [Fact]
    public void MatrioszkaHurtsOnTouchAndSplitsUntilTheLastSmallestPieceEndsTheWave() {
        var boss = Boss(0, 5, 0);
        Engine.Frame();
        boss.transform.position = Player.position;
        // Quiet made the ship kinematic, and a kinematic body here ignores added force, so the
        // knock from the touch only shows in its velocity once the ship is dynamic again.
        Player.GetComponent<Rigidbody2D>().isKinematic = false;
        Engine.Run(0.3f);
        Assert.Equal(2, One<playerHealthManager>().health);
        Assert.NotEqual(0, Player.GetComponent<Rigidbody2D>().velocity.magnitude);
        Assert.Equal("KILL BOSS: 5", Text("ObjectiveText"));
        // Moved far off so the ship no longer touches the boss; after the shot the boss is seen
        // facing down, its up near (0, -1).
        Player.position = new Vector3(0, -20);
        Shoot(boss);
        Assert.Equal("KILL BOSS: 4", Text("ObjectiveText"));
        Assert.True(boss.transform.up.y < -0.9f);
        Assert.NotEqual(0, boss.GetComponent<matrioszkaBoss>().sprite.transform.up.x);
        Assert.Equal(2, Played("matrioszkaHit"));
        // The objective follows the boss's health: 5 at first, 4 after the shot, and Hit(4) takes
        // the last 4, so it splits into two pieces of mass 50 at half scale.
        boss.GetComponent<matrioszkaHealthManager>().Hit(4);
        Engine.Frame();
        var pieces = Tagged("matrioszka");
        Assert.Equal(new[] { 50f, 50f }, pieces.Select(p => p.GetComponent<Rigidbody2D>().mass));
        Assert.All(pieces, p => Assert.Equal(0.5f, p.transform.localScale.x));
        Assert.Equal(1, Count<heartPickup>());
        Engine.Frame();
        Assert.Equal("FINISH CLONES", Text("ObjectiveText"));
        // Hitting the heaviest piece each time splits both 50s: two pieces become three, then
        // four, each of mass 25, and the wave must not advance meanwhile.
        for (int i = 0; i < 2; i++) {
            Assert.Equal(1, WaveSpawner.wave);
            Tagged("matrioszka").OrderByDescending(p => p.GetComponent<Rigidbody2D>().mass).First()
                .GetComponent<matrioszkaHealthManager>().Hit(100);
            Engine.Run(0.05f);
        }
        Assert.Equal(new float[] { 25, 25, 25, 25 }, Tagged("matrioszka").Select(p => p.GetComponent<Rigidbody2D>().mass));
        Assert.Equal(0, Played("ohNo"));
        // Pieces of mass 25 do not split, so four kills empty the field, and only the last one
        // advances the wave.
        for (int left = 4; left > 0; left--) {
            Assert.Equal(1, WaveSpawner.wave);
            Tagged("matrioszka")[0].GetComponent<matrioszkaHealthManager>().Hit(100);
            Engine.Run(0.05f);
        }
        Assert.Empty(Tagged("matrioszka"));
        EndedTheWave();
    }

    [Fact]
    public void HookerHooksPullsItselfToTheHookAndHooksThePlayer() {
        var boss = Boss(1, 0, 1.8f);
        var line = boss.GetComponent<LineRenderer>();
        Engine.Run(2.1f);
        Assert.Equal(1, Played("magnetoShoot"));
        Engine.Run(1);
        Assert.Equal(2, One<playerHealthManager>().health);
        Assert.Equal(1, Played("magnetoHoked"));
        Player.position = new Vector3(0, 40);
        Engine.Run(3.5f);
        Assert.Equal(2, Played("magnetoShoot"));
        var hook = One<hookScript>();
        Assert.False(hook.GetComponent<Rigidbody2D>().simulated);
        Assert.True(line.enabled);
        Assert.Equal(hook.transform.position.y, line.positions[1].y, 3);
        // The 600-frame bound keeps the loop from running forever if the hook stays; == null
        // rather than is null lets a destroyed hook count as gone.
        for (int i = 0; i < 600 && hook != null; i++) Engine.Frame();
        Assert.True(hook == null);
        Assert.True(boss.transform.position.y > 20);
        Shoot(boss);
        Assert.Equal(1, Played("magnetoHit"));
        boss.GetComponent<hookerBossScript>().Hit(7);
        Engine.Frame();
        Assert.True(boss == null);
        EndedTheWave();
    }

    [Fact]
    public void CowardCountsHitsOnlyOnceThePlayerCameCloseThenHurtsFromAfar() {
        var boss = Boss(2, 0, 15);
        var coward = boss.GetComponent<cowardBossScript>();
        Engine.Run(1.5f);
        Assert.True(boss.GetComponent<Rigidbody2D>().velocity.magnitude > 2);
        // Five paused seconds must not build up speed: after unpausing, the boss still moves at 2
        // to 4.
        Tap("Pause");
        Engine.Run(5);
        Tap("Unpause");
        Engine.Frame();
        Assert.InRange(boss.GetComponent<Rigidbody2D>().velocity.magnitude, 2, 4);
        Shoot(boss);
        Assert.Equal(10, coward.health);
        Assert.Equal(1, Played("cowardHit"));
        Assert.False(coward.circle.activeSelf);
        Player.position = boss.transform.position;
        Engine.Frame();
        Engine.Frame();
        Assert.True(coward.circle.activeSelf);
        Shoot(boss);
        Assert.Equal(9, coward.health);

        var sprite = coward.circle.GetComponent<SpriteRenderer>();
        Player.position = boss.transform.position + new Vector3(0, 8.25f);
        Engine.Frame();
        Assert.InRange(sprite.color.a, 0.3f, 0.7f);
        Player.position = boss.transform.position + new Vector3(0, 15);
        // Fifteen units away, the ship is hurt after 2.8 seconds and before 3.1.
        Engine.Run(2.8f);
        Assert.Equal(3, One<playerHealthManager>().health);
        Engine.Run(0.3f);
        Assert.Equal(2, One<playerHealthManager>().health);
        Player.position = boss.transform.position;
        Engine.Frame();
        Assert.Equal(0, sprite.color.a);

        coward.Hit(9);
        Engine.Frame();
        Assert.True(boss == null);
        EndedTheWave();
    }

    [Fact]
    public void BossArrivesWithBannerAndIntroOnceAndAnArrowWhileOffScreen() {
        var boss = Boss(0, 0, 12);
        Engine.Frame();
        var banner = Named("bossBanner(Clone)");
        Assert.Equal("MainCanvas", banner.transform.parent.gameObject.name);
        Assert.Equal(new Color(1, 0, 0), banner.GetComponent<Image>().color);
        Assert.Equal(1, Played("bossTime"));
        Assert.Equal("MainCanvas", Named("matrioszkaIntro(Clone)").transform.parent.gameObject.name);
        var arrow = Named("arrow").GetComponent<Image>();
        Assert.True(arrow.enabled);
        Assert.True(arrow.transform.up.y > 0.99f);
        boss.transform.position = Player.position + new Vector3(3, 0);
        Engine.Frame();
        Assert.False(arrow.enabled);
        // Bosses 1, 1 and 2 after boss 0: the three kinds met raise tutorialSize from the cleared
        // 0 to 3, and the second hooker brings no second intro.
        foreach (int index in new[] { 1, 1, 2 }) {
            Spawn(One<WaveSpawner>().boss[index], new Vector3(0, 15));
            Engine.Frame();
        }
        Assert.Equal(3, PlayerPrefs.GetInt("tutorialSize"));
        Assert.Single(Engine.Active().Where(g => g.name == "hookerIntro(Clone)"));
    }
}
