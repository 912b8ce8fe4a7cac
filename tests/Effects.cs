using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Effects {
    [Fact]
    public void ObjectVanishesAfterItsLifeTime() {
        var particle = new GameObject("particle");
        particle.AddComponent<DestroyOverTime>().lifeTime = 0.5f;
        Engine.Run(0.45f);
        Assert.True(particle != null);
        Engine.Run(0.1f);
        Assert.True(particle == null);
    }
}
