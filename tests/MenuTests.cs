/*
 * Drives the menus by button presses and toggles and checks panel positions, the saved settings
 * file and the scene's quit flag. A new Play on an existing folder stands for a restart of the
 * game on the same files.
 */
using System.IO;
using UnityEngine;
using Xunit;

// the game menu, its settings and speed, the help panels, the alert and quitting
public class MenuTests
{
    [Fact]
    public void GameMusicTurnedOffStaysOffAfterARestartAndTheSpeedToggleChangesHowFarASquadWalks()
    {
        Play play = Play.With(new Mission().Friend(-8, 0, 10));
        Assert.True(play.game.music.isPlaying);
        play.Do("press GameButton", "toggle gameMusicToggle 0", "press GameOK");
        Assert.False(play.game.music.isPlaying);
        // Turning game music off is saved at once as "1,0" in settings.txt.
        Assert.Equal("1,0", File.ReadAllText(Path.Combine(play.folder, "settings.txt")).Trim());

        // Speed 2 is the slow setting here: the same 2 s must carry the squad more than five times
        // as far at speed 1.
        play.Do("toggle speedButton 2");
        play.DragSquad(0, 8, 0);
        float start = play.game.friendlySquadX[0];
        play.Do("wait 2");
        float slow = play.game.friendlySquadX[0] - start;
        play.Do("toggle speedButton 1");
        start = play.game.friendlySquadX[0];
        play.Do("wait 2");
        float fast = play.game.friendlySquadX[0] - start;
        Assert.True(slow > 0 && fast > 5 * slow, "slow " + slow + ", fast " + fast);

        Play again = new Play(play.folder);
        // The restarted game reads settings.txt back: the toggle is off and a loaded mission plays
        // no music.
        Assert.Equal(0, ((UIStateToggleBtn)again.scene.Field("gameMusicToggle")).StateNum);
        again.Load(0);
        Assert.Equal("Test", again.Text("gameTitleText"));
        Assert.False(again.game.music.isPlaying);
    }

    [Fact]
    public void EachHelpPanelOpensAndClosesAndTheTitleHelpOnlyOnTheTitle()
    {
        Play play = Play.FirstStart();
        ButtonsScript b = play.scene.buttons;
        // Each entry holds the opening button, its OK button, the panel and the x it moves to when
        // open. The intro panel's x is read from the scene rather than fixed.
        var pairs = new (string, string, UIPanel, float)[] {
            ("TitleHelpButton", "TitleHelpOK", b.titleHelpPanel, 1), ("MainHelpButton", "MainHelpOK", b.mainHelpPanel, 1),
            ("LoadHelpButton", "LoadHelpOK", b.loadHelpPanel, 1), ("IntroHelpButton", "IntroHelpOK", b.introHelpPanel, play.scene.Field<float>("introHelpX")),
            ("SquadHelpButton", "SquadHelpOK", b.squadHelpPanel, 1), ("JoinHelpButton", "JoinHelpOk", b.joinHelpPanel, 1) };
        foreach ((string open, string ok, UIPanel panel, float x) in pairs)
        {
            play.Do("press " + open);
            Assert.Equal(x, panel.transform.position.x);
            play.Do("press " + ok);
            // Closing puts every panel back at x 125.
            Assert.Equal(125, panel.transform.position.x);
        }

        play.Load(0);
        play.Do("press TitleHelpButton");
        // Once a mission is loaded, the title help button leaves its panel at 125.
        Assert.Equal(125, b.titleHelpPanel.transform.position.x);
    }

    [Fact]
    public void ABrokenMissionAlertsAndPausesAndQuittingAsksFirst()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-" + System.Guid.NewGuid().ToString("N"));
        new Mission().Friend(0, 0, 10).Save(Path.Combine(folder, "Tutorials"), "Broken");
        string file = Path.Combine(folder, "Tutorials", "Broken.aaw");
        // Changing the version header from .5 to .4 makes the file fail to load.
        File.WriteAllText(file, File.ReadAllText(file).Replace("AAoW v .5", "AAoW v .4"));
        Play play = new Play(folder);
        play.Do("press PlayGameButton", "pick missionsList 0");
        Assert.Equal("Loading failed", play.Text("alertText"));
        // A failed load both alerts and pauses, and the alert's OK clears both.
        Assert.True(play.game.alert && play.game.paused);

        play.Do("press AlertOKButton");
        Assert.False(play.game.alert || play.game.paused);
        play.Do("press QuitButton");
        Assert.Equal(1.185f, GameObject.Find("QuitPanel").transform.position.x);
        play.Do("press QuitNoButton");
        // No moves the quit panel back to x -36.47 without quitting; only Yes sets scene.quit.
        Assert.Equal(-36.47f, GameObject.Find("QuitPanel").transform.position.x);
        Assert.False(play.scene.quit);
        play.Do("press QuitYesButton");
        Assert.True(play.scene.quit);
    }
}
