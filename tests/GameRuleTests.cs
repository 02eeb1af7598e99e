/*
 * Two rule checks on game classes built directly, with no stage loaded: a MemoryPool of two slots
 * handed out and reset, and a FinishAnimationsEvent on a panel whose three children hold clips of
 * different lengths.
 */
using System.Linq;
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
        // Two GetObject calls on two slots wrap the index back to 0.
        Assert.Equal(0u, pool.GetCurrentIndex());
        // Reset(0) deactivates slot 0, and the next GetObject hands out that same object again.
        pool.Reset(0);
        Assert.False(first.activeSelf);
        Assert.Same(first, pool.GetObject());
    }

    [Fact]
    public void AFinishEventPlaysEveryChildAnimationNotOnlyTheLongerOnes()
    {
        GameObject panel = new GameObject("panel");
        Animation[] anims = new[] { 1f, 3f, 2f }.Select(length =>
        {
            GameObject child = new GameObject("clip" + length);
            child.transform.parent = panel.transform;
            Animation anim = child.AddComponent<Animation>();
            anim.AddClip(anim.clip = new AnimationClip("clip", length), "clip");
            // With automatic play off, only PlayAnimations can start the clips.
            anim.playAutomatically = false;
            return anim;
        }).ToArray();
        panel.AddComponent<FinishAnimationsEvent>().PlayAnimations();

        Assert.All(anims, anim => Assert.True(anim.isPlaying));
    }
}
