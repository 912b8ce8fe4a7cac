/*
 * Checks sound, the frame-time label and timed effects in scene 2, reading plays from the names
 * AudioSource records and labels from the texts GUI.Label collects.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class Effects {
    [Fact]
    public void EachSoundHasItsSourceAndOnlyStackableOnesRestartWhilePlaying() {
        Open(2);
        var sounds = One<soundManagerScript>();
        Assert.Equal(Scenes.Sounds.Length, sounds.sounds.Select(s => s.source).Distinct().Count());
        Assert.All(sounds.sounds, s => Assert.Equal((s.clip, s.volume, s.loop), (s.source.clip, s.source.volume, s.source.loop)));
        // A second shoot plays at once, while a second ohNo is dropped until the first one has
        // ended, which 0.4 seconds allows.
        sounds.Play("shoot");
        sounds.Play("shoot");
        sounds.Play("ohNo");
        sounds.Play("ohNo");
        Assert.Equal(2, Played("shoot"));
        Assert.Equal(1, Played("ohNo"));
        Engine.Run(0.4f);
        sounds.Play("ohNo");
        Assert.Equal(2, Played("ohNo"));
    }

    [Fact]
    public void FrameTimeLabelIsSmoothedAndRunsWhilePaused() {
        Open(2, ("autopause", 1));
        Assert.Equal("1.7 ms (600 fps)", GUI.labels.Single());
        // The label keeps updating after autopause sets the time scale to 0.
        Engine.Run(2);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("16.7 ms (60 fps)", GUI.labels.Single());
    }

    [Fact]
    public void EffectVanishesAfterItsLifeTime() {
        Open(2);
        var particle = Spawn(One<eye>().shootParticle, Player.position);
        // The effect lasts between 0.45 and 0.55 seconds.
        Engine.Run(0.45f);
        Assert.True(particle != null);
        Engine.Run(0.1f);
        Assert.True(particle == null);
    }
}
