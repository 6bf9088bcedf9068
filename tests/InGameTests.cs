/*
 * Runs a fresh scene in 0.1-second frames and checks the parts of a run in progress. These are
 * life slots emptied by collision counts, the laser's up-and-down cycle, the floor material chosen
 * from the distance since the last reset, the hiding of the villain's death texture, and the
 * revive countdown with its pause, stop and reset paths.
 */
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteGenerator;
using Xunit;

public class InGameTests : SceneTest
{
    [Fact]
    public void EachCollisionEmptiesALifeSlot()
    {
        scene.gameManager.StartGame();
        Assert.Equal(new[] { true, true, true }, scene.Lives());
        Assert.False(scene.life.lifeSlotsHolder[1].gameObject.activeSelf);

        // The pattern for each count is set by LifeControl rather than by a plain countdown: 1
        // empties the last slot, 3 leaves only the middle one, and a count past the slots empties
        // all of them.
        LifeControl.TriggerCollisionChangedEvent(1);
        Assert.Equal(new[] { true, true, false }, scene.Lives());
        LifeControl.TriggerCollisionChangedEvent(3);
        Assert.Equal(new[] { false, true, false }, scene.Lives());
        LifeControl.TriggerCollisionChangedEvent(100);
        Assert.Equal(new[] { false, false, false }, scene.Lives());
    }

    [Fact]
    public void TheLaserMovesUpThenDownAgainAndAgain()
    {
        // The laser is sampled at several points of its cycle. From 0.9 to 2.7 in 0.9 seconds is 2
        // units a second on the way up.
        Assert.Equal(0.9f, scene.barrier.laserTransform.localPosition.y, 3);
        Run(0.9f);
        Assert.Equal(2.7f, scene.barrier.laserTransform.localPosition.y, 3);
        Run(1);
        Assert.Equal(3.2f, scene.barrier.laserTransform.localPosition.y, 3);
        Run(1.5f);
        Assert.Equal(0.7f, scene.barrier.laserTransform.localPosition.y, 3);
        Run(1);
        Assert.InRange(scene.barrier.laserTransform.localPosition.y, 1.5f, 2.5f);
        // The collider's centre follows the laser's height, so the hit area moves with what is
        // drawn.
        Assert.Equal(scene.barrier.laserTransform.localPosition.y, scene.barrier.laserCollider.center.y);
    }

    /// <summary>
    /// The bands of distance since the reset are: under 200 gives material 0, 200 to 400 gives 1,
    /// 400 to 800 gives 2, 800 to 1500 gives 3, 1500 to 2500 gives 4, and past 2500 the choice
    /// wraps back to 0. Each case lies 0.1 from a bound.
    /// </summary>
    [Theory]
    [InlineData(199.9f, 0)]
    [InlineData(200.1f, 1)]
    [InlineData(399.9f, 1)]
    [InlineData(400.1f, 2)]
    [InlineData(799.9f, 2)]
    [InlineData(800.1f, 3)]
    [InlineData(1499.9f, 3)]
    [InlineData(1500.1f, 4)]
    [InlineData(2499.9f, 4)]
    [InlineData(2500.1f, 0)]
    public void AFloorTakesTheMaterialOfItsDistanceSinceTheReset(float distance, int material)
    {
        // The reset point is not zero, so only the difference between the two statics decides the
        // band.
        InfiniteObjectGenerator.distanceAtLastReset = 5000;
        InfiniteObjectGenerator.distanceRunPlayer = 5000 + distance;
        var floor = scene.SpawnFloor();
        Assert.All(floor.floorRenderer, renderer => Assert.Same(scene.floorMaterials[material], renderer.material));
    }

    [Fact]
    public void TheVillainsDeathTextureGoesWithOrWithoutDelay()
    {
        // With 0.1-second frames the texture is still shown after the first frame and hidden after
        // the second.
        scene.villainDeathTexture.DissapearWithDelay();
        Run(0.1f);
        Assert.True(scene.villainDeathTexture.gameObject.activeSelf);
        Run(0.1f);
        Assert.False(scene.villainDeathTexture.gameObject.activeSelf);

        // The scene is reloaded so the earlier delayed call cannot account for the immediate
        // hiding.
        LoadScene();
        scene.villainDeathTexture.DissapearWithoutDelay();
        Assert.False(scene.villainDeathTexture.gameObject.activeSelf);
    }

    [Fact]
    public void TheCountdownHoldsWhilePausedThenPressesNoOnceAndEndsTheRun()
    {
        int pressed = 0;
        scene.counter.noButton.onClick.AddListener(() => pressed++);
        scene.gameManager.StartGame();
        scene.counter.StartCount();
        Run(0.5f);
        // Paused time is not counted: "04" stays across 2 paused seconds, and 2 running seconds
        // later the text reads "02".
        Assert.Equal("04", scene.counter.CounterText.text);
        scene.counter.PauseTimer();
        Run(2);
        Assert.Equal("04", scene.counter.CounterText.text);
        scene.counter.ResumeTimer();
        Run(2);
        Assert.Equal("02", scene.counter.CounterText.text);
        Assert.Equal(0, pressed);

        // Reaching "00" presses No once. Afterwards a collision no longer empties a slot, so the
        // run has ended.
        Run(3);
        Assert.Equal("00", scene.counter.CounterText.text);
        Assert.Equal(1, pressed);
        LifeControl.TriggerCollisionChangedEvent(1);
        Assert.Equal(new[] { true, true, true }, scene.Lives());
    }

    [Fact]
    public void StoppingTheCountdownSilentlyPressesNothingButResettingPressesNo()
    {
        int pressed = 0;
        scene.counter.noButton.onClick.AddListener(() => pressed++);
        scene.counter.StartCount();
        Run(0.5f);
        // Stopping freezes the text at "04" and presses nothing, even 6 seconds later.
        scene.counter.StopTimerWithoutExecution();
        Run(6);
        Assert.Equal("04", scene.counter.CounterText.text);
        Assert.Equal(0, pressed);

        scene.counter.StartCount();
        // Resetting a running count does press No: once, by the end of the 6 seconds.
        scene.counter.ResetTimer();
        Run(6);
        Assert.Equal(1, pressed);
    }
}
