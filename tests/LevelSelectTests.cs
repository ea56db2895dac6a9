/*
 * Checks the level-select doors against the stored levelReached and the buttons that change it,
 * reading each door's Button.interactable and its Empty and Open door markers.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests
{
    static bool Usable(int door) => Play.Find("Door " + door).GetComponent<Button>().interactable;

    [Fact]
    public void DoorsOpenUpToTheLevelReached()
    {
        // With levelReached 2, door 3 is usable and door 4 is not, door 2 shows its Empty marker
        // and door 3 its Open one; a fresh boot opens only door 1.
        Play.Boot(2);
        Play.ToLevelSelect();
        Assert.Equal((true, true, false), (Usable(3), Play.Shown("Empty Door 2"), Play.Shown("Open Door 2")));
        Assert.Equal((false, false, true), (Usable(4), Play.Shown("Empty Door 3"), Play.Shown("Open Door 3")));

        Play.Boot();
        Play.ToLevelSelect();
        Assert.Equal((true, false), (Usable(1), Usable(2)));
    }

    [Fact]
    public void ADoorOpensItsPuzzle()
    {
        Play.Boot(2);
        Play.ToLevelSelect();
        Play.Run("click Door 3", "wait 4");
        Assert.Equal("Main", Host.activeScene);
        Assert.Equal("Level 3", Play.Text("Level Text"));
        Assert.True(Play.Shown("Puzzle 3(Clone)"));
    }

    [Fact]
    public void BackToTheMenuAndToLevelSelect()
    {
        Play.Boot();
        Play.ToLevelSelect();
        Play.Run("click Back", "wait 4");
        Assert.Equal("BelroraMenu", Host.activeScene);

        Play.ToPuzzle(1);
        Play.Run("click Level Select", "wait 4");
        Assert.Equal("LevelSelect", Host.activeScene);
        Play.Run("click Door 1", "wait 4", "click Menu", "wait 4");
        Assert.Equal("BelroraMenu", Host.activeScene);
    }

    [Fact]
    public void ResetShutsTheDoorsAndStaysAfterARestart()
    {
        Play.Boot(5);
        Play.ToLevelSelect();
        // Reset stores 0, and Restart saves prefs before rebooting, so door 2 stays shut
        // afterwards.
        Play.Run("click Reset");
        Assert.Equal((false, false, true), (Usable(2), Play.Shown("Empty Door 1"), Play.Shown("Open Door 1")));

        Play.Restart();
        Play.ToLevelSelect();
        Assert.Equal((0, false), (PlayerPrefs.GetInt("levelReached"), Usable(2)));
    }

    [Fact]
    public void UnlockAllOpensEveryDoor()
    {
        Play.Boot();
        Play.ToLevelSelect();
        // Unlock All opens door 24 and also stores 24.
        Play.Run("click Unlock All");
        Assert.True(Usable(24));
        Assert.Equal(24, PlayerPrefs.GetInt("levelReached"));
    }
}
