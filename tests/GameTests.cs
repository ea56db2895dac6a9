/*
 * Plays puzzle scenes through the Play helper and checks texts, live objects, printed sound lines
 * and transforms. Each test starts from Play.Boot, which gives a fresh prefs file and can store a
 * levelReached. Play.ToPuzzle then presses space, waits, clicks a door and waits again.
 * Play.Printed clears the shared log before it runs its commands, so it returns only the lines
 * those commands printed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    static Transform Of(string name) => Play.Find(name).transform;
    static string Diffuse(string name) => Play.Find(name).GetComponent<Renderer>().material.GetTexture("_Diffuse").name;
    /// <summary>
    /// Clears a puzzle with three clicks and a 2.5-second wait; the tests that call it expect the
    /// win screen afterwards, on puzzle 1 and on puzzle 24.
    /// </summary>
    static void Win() => Play.Run("click Block", "click Balloon", "click Punch", "wait 2.5");

    [Fact]
    public void APuzzleStartsWithItsTextsAndTarget()
    {
        Play.Boot();
        Play.ToPuzzle(1);
        // The score starts at 3 and counts down: clicking Block gives 2, and Balloon plus Punch
        // then give 1.
        Assert.Equal(("Level 1", "3"), (Play.Text("Level Text"), Play.Text("Score Text")));
        Assert.True(Play.Shown("Tutorial"));
        // This overload passes only when no listed name satisfies Play.Shown.
        Assert.DoesNotContain(new[] { "Win Text", "Game Over Text", "Restart", "Retry", "Next Level" }, Play.Shown);
        Assert.Equal("plain", Diffuse("Block"));
    }

    [Fact]
    public void BlockPopsAndScores()
    {
        Play.Boot();
        Play.ToPuzzle(1);
        Assert.Contains("sound: Audio/pop (volume 1, pitch 1)", Play.Printed("click Block"));
        Assert.Equal("2", Play.Text("Score Text"));
        Assert.False(Play.Shown("Block"));
        Assert.True(Play.Shown("Poof(Clone)"));
    }

    [Fact]
    public void BalloonAndPunchSpawnTheirGiftsUnderTheLevel()
    {
        Play.Boot();
        Play.ToPuzzle(1);
        Play.Run("click Balloon", "click Punch", "wait 0.15");
        Assert.Equal(("Puzzle 1(Clone)", "Puzzle 1(Clone)"), (Of("BalloonGift(Clone)").parent.name, Of("PunchGift(Clone)").parent.name));
        Assert.Equal("balloon", Diffuse("gift"));
        Assert.True(Of("left").localPosition.z > 0 && Of("right").localPosition.z < 0);

        Play.Run("wait 0.4");
        // At 0.55 s the string sits at x 1.5, checked to two decimals, and the line renderer's
        // first point matches the balloon's world position.
        Assert.Equal(1.5f, Of("string").localPosition.x, 2);
        Assert.Equal(Of("balloon").position.ToString(), Play.Find("string").GetComponent<LineRenderer>().GetPosition(0).ToString());
        Play.Run("wait 4");
        Assert.Equal((0f, 0f), (Of("string").localPosition.x, Of("left").localPosition.z));
        Assert.Equal("1", Play.Text("Score Text"));
    }

    [Fact]
    public void BombExplodesShakesAndPushesNearBodiesHarder()
    {
        Play.Boot();
        Play.ToPuzzle(1);
        Assert.Contains("sound: Audio/christmasExplosion (volume 1, pitch 1)", Play.Printed("click Bomb"));
        // Right after the bomb, Punch moves at 75 and Openable at 50 along x, to three decimals,
        // while Shrink is not pushed; the shifted camera is the shake.
        Assert.Equal(75f, Play.Find("Punch").GetComponent<Rigidbody>().velocity.x, 3);
        Assert.Equal(50f, Play.Find("Openable").GetComponent<Rigidbody>().velocity.x, 3);
        Assert.Equal(Vector3.zero, Play.Find("Shrink").GetComponent<Rigidbody>().velocity);
        Assert.NotEqual("(0, 0, 0)", Of("Main Camera").localPosition.ToString());

        Play.Run("wait 0.45");
        // At 0.45 s the MagicExplosion clone is turned 45 degrees about y; 1.2 s later the camera
        // is back at zero and both explosion clones are gone.
        Assert.Equal(45f, Of("MagicExplosion(Clone)").eulerAngles.y, 0);
        Play.Run("wait 1.2");
        Assert.Equal("(0, 0, 0)", Of("Main Camera").localPosition.ToString());
        Assert.False(Play.Shown("Explosion(Clone)") || Play.Shown("MagicExplosion(Clone)"));
    }

    [Fact]
    public void OpenedGiftTakesTheBallTextureAndGoes()
    {
        Play.Boot();
        Play.ToPuzzle(1);
        Play.Run("click Openable");
        // Both parts take the ball texture, the lid is gone by 0.6 s, and within the next second
        // open1 plays at volume 0.5.
        Assert.Equal(("ball", "ball"), (Diffuse("box"), Diffuse("lid")));
        Play.Run("wait 0.6");
        Assert.False(Play.Shown("lid"));
        Assert.Contains(Play.Printed("wait 1"), l => l.StartsWith("sound: Audio/open1 (volume 0.5"));
        Assert.False(Play.Shown("OpenedGift(Clone)"));
    }

    [Fact]
    public void BounceAndShrinkSquashThenGo()
    {
        Play.Boot();
        Play.ToPuzzle(1);
        // Two Shrink clicks and one Bounce click print the pop once and lower the score only from
        // 3 to 1.
        Assert.Single(Play.Printed("click Shrink", "click Shrink", "click Bounce"), l => l.Contains("Audio/pop"));
        Assert.Equal("1", Play.Text("Score Text"));
        Play.Run("wait 0.6");
        // At 0.6 s Bounce is stretched above 1 in y and Shrink is squashed below 0.8; Shrink
        // reaches about 0.3 at 1.7 s.
        Assert.True(Of("Bounce").localScale.y > 1 && Of("Shrink").localScale.y < 0.8f);
        Play.Run("wait 0.1");
        Assert.False(Play.Shown("Bounce"));
        Play.Run("wait 1");
        Assert.Equal(0.3f, Of("Shrink").localScale.y, 1);
        Play.Run("wait 0.2");
        Assert.False(Play.Shown("Shrink"));
    }

    [Fact]
    public void TapsOverUiOrAfterTheEndDoNotScore()
    {
        Play.Boot();
        Play.ToPuzzle(1);
        // The EventSystem stub reports the pointer over UI when Host.pointer carries a
        // RectTransform, so this direct OnMouseDown leaves Block in place.
        Host.pointer = Play.Find("Score Text");
        Play.Find("Block").SendMessage("OnMouseDown");
        Assert.True(Play.Shown("Block"));

        // Once the objective hits the floor, a click still prints the pop sound, but the score
        // stays at 3.
        Play.Run("collide Objective Floor");
        Assert.Contains(Play.Printed("click Block"), l => l.StartsWith("sound: Audio/pop"));
        Assert.Equal("3", Play.Text("Score Text"));
    }

    [Fact]
    public void ImpactsSoundOnlyAfterHalfASecondAndAboveSpeedOne()
    {
        Play.Boot(1);
        Play.ToPuzzle(2);
        // A collision just after level 1 loads prints nothing. After 0.5 s the same collision
        // prints an impact sound with move 2 0 0, and nothing with 0.5 0 0.
        Play.Run("click Previous Level", "move Block 2 0 0");
        Assert.Empty(Play.Printed("collide Block Floor"));
        Play.Run("wait 0.5");
        Assert.Contains(Play.Printed("collide Block Floor"), l => l.StartsWith("sound: Audio/impact"));
        Play.Run("move Block 0.5 0 0");
        Assert.Empty(Play.Printed("collide Block Floor"));
    }

    [Fact]
    public void TwoStillSecondsAtTargetWin()
    {
        Play.Boot();
        Play.ToPuzzle(1);
        // Lifting the objective to y 2 keeps the timer hidden. Back at 0, the timer shows after
        // 1.5 s and the victory sound comes 0.6 s later.
        Play.Run("click Block", "click Balloon", "click Punch", "wait 1.5", "move Objective 0 2 0", "wait 0.1");
        Assert.False(Play.Shown("Win Timer Text"));
        Play.Run("move Objective 0 0 0", "wait 1.5");
        Assert.True(Play.Shown("Win Timer Text"));
        Assert.Contains("sound: Audio/victory3 (volume 0.7, pitch 1)", Play.Printed("wait 0.6"));
        Assert.True(Play.Shown("Win Text") && Play.Shown("Next Level") && Play.Shown("Restart"));
        Assert.Equal(1, PlayerPrefs.GetInt("levelReached"));
    }

    [Fact]
    public void TheLastLevelHasNoNextAndProgressIsNeverLowered()
    {
        Play.Boot(23);
        Play.ToPuzzle(24);
        Win();
        Assert.True(Play.Shown("Win Text"));
        Assert.False(Play.Shown("Next Level"));
        // Winning puzzle 23 afterwards leaves levelReached at 24 instead of lowering it to 23.
        Play.Run("click Previous Level", "wait 0.1");
        Win();
        Assert.Equal(24, PlayerPrefs.GetInt("levelReached"));
    }

    [Fact]
    public void TheObjectiveOnTheFloorLoses()
    {
        Play.Boot();
        Play.ToPuzzle(1);
        // A second floor collision prints nothing, so the loss is handled once.
        Assert.Contains("sound: Audio/defeat5 (volume 0.7, pitch 1)", Play.Printed("collide Objective Floor"));
        Assert.True(Play.Shown("Game Over Text") && Play.Shown("Retry") && Play.Shown("Restart"));
        Assert.False(Play.Shown("sleep"));
        Assert.Empty(Play.Printed("collide Objective Floor"));
    }

    [Fact]
    public void NextPreviousRetryAndRestartReplaceThePuzzle()
    {
        // Previous Level removes the Puzzle 2 clone at once. Retry later gives level 2 with score
        // 3 and a single live Block.
        Play.Boot(3);
        Play.ToPuzzle(2);
        Play.Run("click Previous Level");
        Assert.Equal("Level 1", Play.Text("Level Text"));
        Assert.False(Play.Shown("Puzzle 2(Clone)"));
        Play.Run("click Previous Level", "wait 0.1");
        Assert.True(Play.Shown("Puzzle 1(Clone)"));
        Win();
        Play.Run("click Next Level", "click Block", "collide Objective Floor", "click Retry");
        Assert.Equal(("Level 2", "3"), (Play.Text("Level Text"), Play.Text("Score Text")));
        Assert.Single(Host.Live, g => g.name == "Block");
        Assert.False(Play.Shown("Restart"));

        Play.Run("collide Objective Floor", "click Restart", "wait 0.1");
        Assert.Equal("Level 2", Play.Text("Level Text"));
        Assert.False(Play.Shown("Game Over Text"));
    }

    [Fact]
    public void TheCameraTurnsClimbsAndTiltsWithinItsBounds()
    {
        Play.Boot();
        Play.ToPuzzle(1);
        Play.Run("axis Vertical 1", "wait 2");
        Assert.Equal(5, Of("Camera Rig").position.y);
        Play.Run("axis Vertical -1", "wait 2", "axis Vertical 0", "axis Horizontal 1", "wait 1");
        Assert.Equal(0, Of("Camera Rig").position.y);
        Assert.Equal(310, Of("Camera Rig").eulerAngles.y, 0);

        Play.Run("rightdrag 0 -100");
        Assert.Equal(15, Of("Main Camera").eulerAngles.x, 1);
        Play.Run("rightdrag 0 200");
        Assert.Equal(35, Of("Main Camera").eulerAngles.x, 1);
    }

    [Fact]
    public void TheCursorShowsWhatIsUnderIt()
    {
        Play.Boot();
        Play.ToPuzzle(1);
        Play.Run("point Block");
        Assert.Equal("gift", Cursor.texture.name);
        Play.Run("point Train", "point Floor");
        Assert.Equal("interactable", Cursor.texture.name);
        Play.Run("point");
        Assert.Equal("default", Cursor.texture.name);
    }

    [Fact]
    public void TheMusicSurvivesSceneLoadsAlone()
    {
        Play.Boot();
        GameObject music = Play.Find("Music");
        Play.ToLevelSelect();
        Play.Run("click Back", "wait 4");
        Assert.Equal("BelroraMenu", Host.activeScene);
        Assert.Same(music, Host.Live.Single(g => g.GetComponent<Music>()));
    }

    [Fact]
    public void TrainAndRandomTextureAnswerClicks()
    {
        Play.Boot();
        Play.ToPuzzle(1);
        Assert.Contains("sound: Audio/train (volume 1, pitch 1)", Play.Printed("click Train"));
        Assert.True(Play.Find("smoke").GetComponent<ParticleSystem>().isPlaying);
        // Select is lazy, so the twenty Tree clicks run only when Distinct().Count() enumerates
        // it; at least two different textures must appear.
        var seen = Enumerable.Range(0, 20).Select(_ => { Play.Run("click Tree"); return Diffuse("Tree"); });
        Assert.True(seen.Distinct().Count() > 1);
    }

    [Fact]
    public void LevelLoaderPutsAPuzzleAtItsPlace()
    {
        Play.Boot();
        Play.ToPuzzle(1);
        LevelLoader loader = new GameObject("Loader").AddComponent<LevelLoader>();
        loader.transform.position = new Vector3(10, 0, 0);
        // LoadLevel(4) instantiates Puzzle 5, so the index counts from zero, and the clone sits at
        // the loader's position.
        loader.LoadLevel(4);
        Assert.Equal(new Vector3(10, 0, 0).ToString(), Of("Puzzle 5(Clone)").position.ToString());
    }
}
