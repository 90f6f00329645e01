using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Example;

// The stand-in's state is static: no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    static GameObject Object(string name) => GameObject.Find(name);
    static T Get<T>(string name) => Object(name).GetComponent<T>();
    static Vector3 At(string name) => Object(name).transform.position;
    static string Shown(string name) => Get<Text>(name).text;
    static string[] Letters => new[] { Shown("Text0"), Shown("Text1"), Shown("Text2") };
    static Vector2 Velocity => Get<Rigidbody2D>("Player").velocity;

    /// <summary>
    /// Each line is one frame, as in Main, but nothing is printed.
    /// </summary>
    static void Play(params string[] lines)
    {
        foreach (var line in lines) Frame(line);
    }

    [Fact]
    public void TypingAnUnshownLetterStepsForwardAndShowsTheNextLetters()
    {
        Load("Level");
        // Load's frame only builds the scene, and its scripts start in this frame.
        Play("");
        Assert.Equal(new[] { "H", "W", "G" }, Letters);
        Play("Z");
        // An unshown letter moves the Player one step, from 0 to 1.
        Assert.Equal(1, At("Player").x);
        Assert.Equal(new[] { "E", "O", "A" }, Letters);
    }

    [Fact]
    public void AShownLetterPushesBackAndTheLettersStartOverAtTheShortestTextsEnd()
    {
        Load("Level");
        Play("Z", "E");
        // E was shown, so the Player is pushed back from 1 to 0.
        Assert.Equal(0, At("Player").x);
        Assert.Equal("E", Shown("Text0"));
        Play("X", "Z", "X");
        // X, Z and X are each unshown: 0 + 1 + 1 + 1 = 3.
        Assert.Equal(3, At("Player").x);
        Assert.Equal(new[] { "E", "O", "A" }, Letters);
    }

    [Fact]
    public void TheBananaSwitchesFromTypingToRunning()
    {
        Load("Level");
        Play(">Banana");
        Assert.True(Get<PlayerCtrl>("Player").enabled);
        Assert.False(Get<Spell>("Player").enabled);
        Assert.Equal("使用你学过的教程向右冲刺！", Shown("Text"));
        Assert.Equal(new[] { "GET", "THE", "PIPIS" }, Letters);
        Assert.Null(Object("Banana"));
    }

    [Fact]
    public void HeldMouseAndArrowRunAndAnUpwardSwipeFromTheGroundJumps()
    {
        Load("Level");
        // Two frames holding right give an x speed of 2. Releasing the mouse at 0,5 after pressing
        // it at 0,0 on the Ground is an upward swipe, and it jumps with jump = 5.
        Play(">Banana", ">Ground Mouse0 RightArrow 0,0", "Mouse0 RightArrow", "0,5");
        Assert.Equal(new Vector2(2, 5), Velocity);
    }

    [Fact]
    public void NoJumpWithoutTheGroundOrOnASwipeThatIsNotUpward()
    {
        Load("Level");
        Play(">Banana", "Mouse0 0,0", "0,5");
        Assert.Equal(0, Velocity.y);
        // The swipe from 0,0 to 5,1 is not upward. The swipe after it starts while the Ground is
        // no longer being touched.
        Play(">Ground Mouse0 0,0", "5,1", "Mouse0 0,0", "0,5");
        Assert.Equal(0, Velocity.y);
    }

    [Fact]
    public void TheSpeedIsCappedEitherWayAndATurnStartsFromZero()
    {
        Load("Level");
        Play(">Banana", "Mouse0 RightArrow", "Mouse0 RightArrow", "Mouse0 RightArrow", "Mouse0 RightArrow", "Mouse0 RightArrow", "Mouse0 RightArrow");
        // Six frames holding right would give 6, but maxSpeed caps the speed at 5.
        Assert.Equal(5, Velocity.x);
        Play("", "Mouse0 LeftArrow");
        // From +5, the first frame held left gives −1, not 4, because a turn starts again from
        // zero.
        Assert.Equal(-1, Velocity.x);
        Play("Mouse0 LeftArrow", "Mouse0 LeftArrow", "Mouse0 LeftArrow", "Mouse0 LeftArrow", "Mouse0 LeftArrow");
        // Five more frames take the speed to −6, which is capped at −5.
        Assert.Equal(-5, Velocity.x);
    }

    [Fact]
    public void TheEnemyClosesInAndItsTouchShowsTheRestartHint()
    {
        Load("Level");
        Play("");
        // This is one Update at speed 0.1 toward the Player at 0: −5 + 0.1 = −4.9. The comparison
        // uses 3 decimal places because the position is a float.
        Assert.Equal(-4.9, At("Enemy").x, 3);
        Play(">Enemy");
        Assert.False(Get<SpriteRenderer>("Player").enabled);
        Assert.Null(Get<Collider2D>("Player"));
        Assert.Equal("<color=red>按~(`)重新开始</color>", Shown("Text"));
    }

    [Fact]
    public void TheEnemyAndTheWayOnIgnoreAnythingButThePlayer()
    {
        Load("Level");
        Play("");
        // The Rock has a collider but is not the Player.
        var rock = new GameObject("Rock").AddComponent<Collider2D>();
        Object("Enemy").SendMessage("OnTriggerEnter2D", rock);
        Object("Next").SendMessage("OnTriggerEnter2D", rock);
        Play("");
        Assert.True(Get<SpriteRenderer>("Player").enabled);
        Assert.Null(Shown("Text"));
        Assert.NotNull(Object("Player"));
    }

    [Fact]
    public void TheRestartKeyReloadsTheSceneAndTurnsTheControlOff()
    {
        Load("Level");
        Play(">Banana");
        var control = Get<PlayerCtrl>("Player");
        // This is the instance from before the reload, and the rebuilt scene gives the new Player
        // a new one.
        Play("BackQuote");
        Assert.False(control.enabled);
        Assert.NotNull(Object("Banana"));
    }

    [Fact]
    public void TouchingNextLoadsThePVPScene()
    {
        Load("Level");
        Play(">Next");
        Assert.Null(Object("Player"));
        Assert.NotNull(Object("Player1"));
    }

    [Fact]
    public void TheCameraFollowsThePlayer()
    {
        Load("Level");
        Play("Z", "");
        Assert.Equal(new Vector3(1, 0, -10), At("Main Camera"));
    }

    [Fact]
    public void PVPKeysMoveBothPlayersTheCamerasFollowAndTheTimeCountsDown()
    {
        Load("PVP");
        Play("D I", "");
        Assert.Equal(new Vector3(1, 1, 0), At("Player1"));
        Assert.Equal(new Vector3(1, -1, 0), At("Player2"));
        Assert.Equal(new Vector3(1, 1, -10), At("Camera1"));
        Assert.Equal(new Vector3(1, -1, -10), At("Camera2"));
        Assert.Equal(1, At("Main Camera").x);
        Assert.Equal("还剩2.90秒", Shown("Time"));
    }

    [Fact]
    public void PVPTheOtherPlayersLastArrowMovesBack()
    {
        Load("PVP");
        Play("D", "L");
        // leftSpeed is 2, so one step back from 0 gives −2.
        Assert.Equal(-2, At("Player2").x);
        Assert.Equal("→", Shown("Text1"));
    }

    [Fact]
    public void PVPALeadOrAMouseButtonAfterTheCountdownWins()
    {
        Load("PVP");
        Play("W", "A", "S", "D", "W", "A", "");
        Assert.Equal("玩家1胜利！\n 按`重新开始", Shown("Time"));
        Play("S");
        Assert.Equal(6, At("Player1").x);
        Load("PVP");
        Play("Mouse1");
        // Mouse1 does nothing while the countdown runs.
        Assert.StartsWith("还剩", Shown("Time"));
        // Thirty frames of 0.1 s make 3 s, which is endTime, so the countdown is over.
        for (var i = 0; i < 30; i++) Play("");
        Assert.Equal("抢鼠标！", Shown("Time"));
        Play("Mouse1");
        Assert.Equal("玩家2胜利！\n 按`重新开始", Shown("Time"));
        Assert.False(Get<PVPSpell>("PVP").enabled);
    }

    [Fact]
    public void PVPTHidesAndShowsTheArrows()
    {
        Load("PVP");
        Play("T");
        Assert.False(Get<Text>("Text1").enabled || Get<Text>("Text2").enabled);
        Play("", "T");
        Assert.True(Get<Text>("Text1").enabled && Get<Text>("Text2").enabled);
    }
}
