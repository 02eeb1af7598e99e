using UnityEngine;
using Xunit;

// Rules the stage jobs rest on, through the game's own classes.
public class GameRuleTests
{
    [Fact]
    public void MemoryPoolHandsOutItsSlotsInARing()
    {
        MemoryPool pool = new MemoryPool();
        pool.Create(new GameObject("effect"), 2);

        GameObject first = pool.GetObject();
        GameObject second = pool.GetObject();
        Assert.True(first.activeSelf);
        Assert.NotSame(first, second);
        Assert.Equal(0u, pool.GetCurrentIndex());
        pool.Reset(0);
        Assert.False(first.activeSelf);
        Assert.Same(first, pool.GetObject());
    }
}
