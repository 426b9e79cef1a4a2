/*
 * Checks three scene scripts on a freshly reset engine. PrefabBulletAnim starts at scale 200 and
 * is still shown after nine 60 fps frames but hidden after eleven. TestCodes raises an Image's
 * fillAmount by each frame's time until it passes 1, then drops it to 0. SingletonA rejects types
 * that have a public constructor.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneScriptTests
{
    public SceneScriptTests()
    {
        Engine.Reset();
    }

    [Fact]
    public void BulletGrowsThenHides()
    {
        PrefabBulletAnim bullet = new GameObject("Bullet").AddComponent<PrefabBulletAnim>();
        Assert.Equal(new Vector3(200, 200, 1), bullet.transform.localScale);
        for (int i = 0; i < 9; i++)
            Engine.Frame(1f / 60);
        Assert.True(bullet.gameObject.activeSelf);
        Engine.Frame(1f / 60);
        Engine.Frame(1f / 60);
        Assert.False(bullet.gameObject.activeSelf);
    }

    [Fact]
    public void FillClimbsThenFallsBack()
    {
        GameObject fill = new GameObject("Fill");
        Image image = fill.AddComponent<Image>();
        fill.AddComponent<TestCodes>();
        Engine.Frame(0.25f);
        // The fill rises by the 0.25 s frame time and reaches 1.25 after five frames, before the
        // sixth frame resets it to 0.
        Assert.Equal(0.25f, image.fillAmount);
        for (int i = 0; i < 4; i++)
            Engine.Frame(0.25f);
        Assert.Equal(1.25f, image.fillAmount);
        Engine.Frame(0.25f);
        Assert.Equal(0f, image.fillAmount);
    }

    /// <summary>
    /// Plain's only constructor is private, which SingletonA accepts; Open has the default public
    /// constructor, which makes Instance throw.
    /// </summary>
    class Plain
    {
        private Plain()
        {
        }
    }

    public class Open
    {
    }

    [Fact]
    public void SingletonAWantsNoPublicConstructor()
    {
        Assert.Same(SingletonA<Plain>.Instance, SingletonA<Plain>.Instance);
        Assert.Throws<InvalidOperationException>(() => SingletonA<Open>.Instance);
    }
}
