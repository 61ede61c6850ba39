/*
 * Drives the example table through Example.Run commands and checks the scripts' results on
 * component fields, sound flags, the cursor and the menus. xUnit builds a new instance per test
 * and the constructor reloads scene 0, so every test starts on a freshly built table. Load does
 * not reset Input, Cursor or Application, so tests reading those set them or compare against this
 * table's own objects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class: the stand-in's state is static, so these must not run in parallel.
public class GameTests
{
    /// <summary>
    /// With 100 pixels per unit around screen (400, 300), the press lands at world (5, -1) and the
    /// release at the origin.
    /// </summary>
    const string Shot = "drag 900 200 400 300"; // a drag of (5, -1) world units

    public GameTests()
    {
        Engine.Scenes[0] = Example.BuildTable;
        Engine.Load(0);
    }

    static T Get<T>(string name) => Example.Find(name).GetComponent<T>();

    static void Run(params string[] commands)
    {
        foreach (var command in commands)
            Example.Run(command);
    }

    [Fact]
    public void StartButtonHidesMenuShowsCueBallAndNoShotBefore()
    {
        // Before start the cue ball is inactive, so Frame sends its scripts no Update and the drag
        // does nothing.
        Run(Shot);
        Assert.False(Get<AudioSource>("CueHit").played);
        Run("start");
        Assert.False(Example.Find("Menu").activeSelf);
        Assert.True(Example.Find("CueBall").activeSelf);
    }

    [Fact]
    public void QuitButtonQuits()
    {
        // quitRequested is static and survives Load, so it is cleared first.
        Application.quitRequested = false;
        Run("quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void DragShootsClampedAwayFromThePullOnlyAtRest()
    {
        Run("start", Shot);
        var body = Get<Rigidbody2D>("CueBall");
        Assert.Equal((6f, -3f), (body.velocity.x, body.velocity.y));
        Assert.True(Get<AudioSource>("CueHit").played);
        float speed = body.velocity.magnitude;
        // A second shot while the ball moves must not add speed; Frame's drag scales velocity by 1
        // - 5 × 0.02 = 0.9 each frame.
        Run(Shot);
        Assert.True(body.velocity.magnitude < speed);
        // From about 6.7, that decay falls under the 0.05 rest speed within 47 frames, and Frame
        // then zeroes it.
        Run("wait 100");
        Assert.Equal(0f, body.velocity.magnitude);
    }

    [Fact]
    public void PottedBallIsHiddenStoppedAndCountedOnceAndContactsSound()
    {
        Get<Rigidbody2D>("Ball1").velocity = new Vector2(1, 0);
        Run("hit Ball1 Hole");
        Assert.False(Get<SpriteRenderer>("Ball1").enabled);
        Assert.False(Get<CircleCollider2D>("Ball1").enabled);
        Assert.Equal(0f, Get<Rigidbody2D>("Ball1").velocity.magnitude);
        Assert.Equal(14, Get<BallsCounting>("Table").numberOfBalls);
        Assert.True(Get<AudioSource>("HitHoles").played);
        // Ball1's collider is now disabled, so Touch returns before sending any message and the
        // count cannot drop twice.
        Run("hit Ball1 Hole");
        Assert.Equal(14, Get<BallsCounting>("Table").numberOfBalls);
        Run("hit Ball2 Edge");
        Assert.True(Get<AudioSource>("HitEdge").played);
        Run("hit Ball2 Ball3");
        Assert.True(Get<AudioSource>("HitBall").played);
    }

    [Fact]
    public void BallHitByMovingCueBallIsMovingUntilItRests()
    {
        // Touch swaps the bodies' velocities, so Ball1 takes the cue ball's moving velocity.
        Run("start", Shot, "hit CueBall Ball1");
        var ball = Get<BallController>("Ball1");
        Assert.True(ball.isMoving);
        Run("wait 100");
        Assert.False(ball.isMoving);
    }

    [Fact]
    public void PottedCueBallIsPlacedAgainByAClick()
    {
        Run("start", Shot, "hit CueBall Hole");
        var sprite = Get<SpriteRenderer>("CueBall");
        Assert.False(sprite.enabled);
        Assert.Equal(0f, Get<Rigidbody2D>("CueBall").velocity.magnitude);
        Assert.Equal(15, Get<BallsCounting>("Table").numberOfBalls);
        Assert.Same(Get<DragShotCueBall>("CueBall").cueCursor, Cursor.texture);
        Assert.Equal((16f, 16f), (Cursor.hotspot.x, Cursor.hotspot.y));
        // Screen (500, 400) maps to world (1, 1), the position checked below.
        Run("click 500 400", "wait 1"); // once placed, the cursor is no longer set every frame
        Assert.True(sprite.enabled);
        Assert.Equal(new Vector3(1, 1, 0), Example.Find("CueBall").transform.position);
        Assert.Null(Cursor.texture);
    }

    [Fact]
    public void BlackPottedLastClearsTheTable()
    {
        Run("start");
        // Sorting on i == 8 puts false first and keeps the order otherwise, so Ball8 is potted
        // last.
        Run(Enumerable.Range(1, 15).OrderBy(i => i == 8).Select(i => $"hit Ball{i} Hole").ToArray());
        Assert.Equal(0, Get<BallsCounting>("Table").numberOfBalls);
        Assert.True(Example.Find("EndMenu").activeSelf);
        Assert.False(Example.Find("CueBall").activeSelf);
    }

    [Fact]
    public void BlackPottedEarlyRestartsTheTable()
    {
        // A load requested through SceneManager happens only at the end of a frame, which Run adds
        // after the hit.
        Run("start", "hit Ball8 Hole");
        Assert.Equal(15, Get<BallsCounting>("Table").numberOfBalls);
        Assert.All(Enumerable.Range(1, 15), i => Assert.True(Get<SpriteRenderer>("Ball" + i).enabled));
    }

    [Fact]
    public void RenderCueDrawsExactlyTheTwoGivenPoints()
    {
        Run("start");
        var cue = Get<CueController>("CueBall");
        cue.RenderCue(new Vector3(5, 5, 0), new Vector3(6, 6, 0));
        cue.RenderCue(new Vector3(1, 2, 0), new Vector3(3, 4, 0));
        var line = Get<LineRenderer>("CueBall");
        Assert.Equal(2, line.positionCount);
        Assert.Equal(new[] { new Vector3(1, 2, 0), new Vector3(3, 4, 0) }, line.positions);
    }
}
