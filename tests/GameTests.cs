/*
 * Plays missions through Play's typed commands and checks game state: selection and paths, the
 * flag and loss endgames, forest hiding, zoom limits and a setting that outlives a restart.
 * Missions come either from the downloaded Tutorials via FirstStart and Load, or from Mission
 * builders passed to Play.With. A second Play on the same folder stands for a restart.
 */
using System.IO;
using UnityEngine;
using Xunit;

// a mission played through the example's commands: selecting, moving, winning, losing
public class GameTests
{
    [Fact]
    public void TypedCommandsLoadAMissionAndADragSendsTheSquadAlongItsPath()
    {
        Play play = Play.FirstStart();
        play.Load(0);
        Assert.Contains("gameTitleText: Take the Flag", play.output.ToString());
        play.TapSquad(0);
        Assert.Equal(0, play.game.selectedSquad);
        Assert.Equal("10", play.Text("sizeText"));

        play.DragSquad(0, -4.5f, 1.2f);
        // A drag over this distance yields a path of more than nine points for the squad to
        // follow.
        Assert.True(play.game.friendlySquadPathSize[0] > 9);
        // A path position of -1 is the arrival test used throughout; the final x and z are checked
        // to one decimal place.
        play.WaitUntil(() => play.game.friendlySquadPathPosition[0] == -1, 120);
        Assert.Equal(-4.5f, play.game.friendlySquadX[0], 1);
        Assert.Equal(1.2f, play.game.friendlySquadZ[0], 1);
        // state writes squad positions to the output, while jump is no command and is only logged.
        play.Do("state", "jump 1");
        Assert.Contains("friendly 0: x -4.5", play.output.ToString());
        Assert.Contains("cannot read: jump 1", play.output.ToString());

        // the line dragged from a squad shows the water corner under its end in blue
        Play water = Play.With(new Mission().Corner(2.2f, 0.2f, 3).Friend(0, 0, 5).Enemy(10, 5, 3, 10));
        water.TapSquad(0);
        // Screen points for a spot just beside the squad and for the water corner.
        Vector3 from = water.game.camera.WorldToScreenPoint(new Vector3(0, 0, 0.3f));
        Vector3 to = water.game.camera.WorldToScreenPoint(new Vector3(2.2f, 0, 0.2f));
        // Eleven frames move the pointer in tenths from one to the other; i = 5 puts it halfway
        // and i = 10 ends it on the corner.
        for (int i = 0; i <= 10; i++)
            water.scene.Frame(from + (to - from) * (i / 10f));
        // The VectorLine stub keeps the colour SetColor was given, so this reads what the game
        // set.
        Assert.Equal(new Color(0, 0, .8f, 1), water.scene.Field<VectorLine>("selectionLine").color);
    }

    [Fact]
    public void TakingTheFlagWinsAndMarksTheMissionWon()
    {
        Play play = Play.FirstStart();
        play.Load(0);
        play.Do("toggle speedButton 1");
        play.DragSquad(0, 0.5f, 0.5f);
        // buttonDown 3 comes with the win panel moved to x 1, and the first three lines of the
        // campaign's played.txt then read 2, 0, 0.
        play.WaitUntil(() => play.game.buttonDown == 3, 200);
        Assert.Equal(1, play.game.winPanel.transform.position.x);
        Assert.Equal(new[] { "2", "0", "0" }, File.ReadAllLines(Path.Combine(play.folder, "Tutorials", "played.txt"))[..3]);
        Assert.Equal("win music", play.game.music.clip.name);
        // Within 21 s the win music gives way to the menu music.
        play.Do("wait 21");
        Assert.Equal("menu music", play.game.music.clip.name);
        Assert.Equal(0, play.game.winMusicIsPlaying);

        // the win unlocks the next mission, which loads at once
        play.Do("press WinLoadButton");
        Assert.Equal("Hold the Castle", play.Text("gameTitleText"));
        // Exactly one object named m0 exists after the next mission loads, so loading does not
        // leave a second one.
        Assert.Single(Object.FindObjectsOfType(typeof(GameObject)), g => ((GameObject)g).name == "m0");
    }

    [Fact]
    public void FlagEndgamesCountEachFlagAndSquadOnce()
    {
        // flag count with only a flag type to go to (playerEndgameTo 2, type 1)
        Play to = Play.With(new Mission().Set(8, 3).Set(9, 1).Friend(3, 0, 5).Flag(3, 0, 2).Enemy(10, 5, 3, 10));
        to.WaitUntil(() => to.game.buttonDown == 3, 3);
        // No "error in" message is logged while the squad standing on the flag brings the win.
        Assert.DoesNotContain("error in", to.output.ToString());

        // men at flags (goal 12) of a type that two flags have: 5 of 8 men at one of them
        Play men = Play.With(new Mission().Set(7, 13).Set(8, 3).Set(13, 8).Friend(3, 0, 5).Friend(-5, 0, 3).Flag(3, 0, 2).Flag(-3, 3, 2).Enemy(10, 5, 3, 10));
        men.Do("wait 2");
        // Five of the eight men are at one flag, so there is no endgame yet.
        Assert.Equal(-1, men.game.endgame);
        men.Do("toggle speedButton 1");
        men.DragSquad(1, -3, 3);
        // Dragging the 3-man squad from (-5, 0) onto the second flag at (-3, 3) puts 5 + 3 = 8 men
        // at flags, which gives endgame 1.
        men.WaitUntil(() => men.game.endgame == 1, 60);

        // the enemy's: 5 men at one of two flags, then a castle that recruits while the goal is men at flags
        Play enemy = Play.With(new Mission().Set(10, 13).Set(11, 3).Set(13, 8).Friend(-10, 5, 5).Enemy(3, 0, 5, 10, -1, 0, 1).Flag(3, 0, 2).Flag(-3, 3, 2));
        enemy.Do("wait 2");
        Assert.Equal(-1, enemy.game.endgame);
        Play castle = Play.With(new Mission().Set(5, 90).Set(10, 13).Set(11, 3).Set(13, 6).Set(14, 3).Paint(10, 0, 0, 1, 1).Friend(-10, 5, 5).Enemy(0.5f, 0.5f, 5, 10, -1, 0, 1).Flag(5, -5, 2));
        // The castle grows the enemy squad from 5 to 8, but with none at the flag at (5, -5) the
        // endgame stays -1.
        castle.WaitUntil(() => castle.game.enemySquadSize[0] == 8, 5);
        Assert.Equal(-1, castle.game.endgame);
    }

    [Fact]
    public void APinchZoomsTheMapInAndOutNoFurtherThanItsLimits()
    {
        Play play = Play.With(new Mission().Friend(-10, 5, 5).Enemy(10, 5, 3, 10));
        // The map starts at orthographicSize 8.76.
        Assert.Equal(8.76f, play.game.camera.orthographicSize, 2);
        play.Do("pinch 640 400 80 1200");
        // The spreading pinch cuts the size to a third, about 2.92. The reverse pinch returns it
        // to 8.76 and no further, which state also prints.
        Assert.Equal(8.76f / 3, play.game.camera.orthographicSize, 2);
        play.Do("pinch 640 400 1200 80", "state");
        Assert.Equal(8.76f, play.game.camera.orthographicSize, 2);
        Assert.Contains("orthographicSize 8.76", play.output.ToString());
    }

    [Fact]
    public void LosingTheLastSquadShowsTheLosePanel()
    {
        Play play = Play.With(new Mission().Friend(0, 0, 1).Enemy(0.5f, 0, 20, 50, -1, 1));
        play.WaitUntil(() => play.game.buttonDown == 5, 60);
        // A 1-man squad against 20 loses: buttonDown 5 comes with the lose panel at x 1 and
        // endgame 2.
        Assert.Equal(1, GameObject.Find("LoseGamePanel").transform.position.x);
        Assert.Equal(2, play.game.endgame);
    }

    [Fact]
    public void AnEnemyInForestIsHiddenUntilAFriendlySquadComesClose()
    {
        Play play = Play.With(new Mission().Paint(2, 2, -2, 5, 2).Friend(-1, 0, 10).Enemy(3.5f, 0, 5, 10, -1, 0, 1));
        play.Do("wait 1.5");
        // While friendly 0 is far off, the enemy's visible value is -10 and its object lies below
        // y -9. Once the squad is dragged near, the value returns to 0 and the object comes back
        // above y 0.
        Assert.Equal(-10, play.game.enemySquadVisible[0]);
        Assert.True(play.game.enemyObject[0].transform.position.y < -9);
        play.DragSquad(0, 2.2f, 0);
        play.WaitUntil(() => play.game.enemySquadVisible[0] == 0, 90);
        Assert.True(play.game.enemyObject[0].transform.position.y > 0);
    }

    [Fact]
    public void TheOpponentSettingSurvivesARestart()
    {
        Play play = Play.FirstStart();
        Directory.CreateDirectory(Path.Combine(play.folder, "Tutorials1"));
        // A second campaign folder, Tutorials1, holds a copy of The Forest as Duel. With the
        // opponent toggled to 1, the missions list shows only Duel.
        File.Copy(Path.Combine(play.folder, "Tutorials", "The Forest.aaw"), Path.Combine(play.folder, "Tutorials1", "Duel.aaw"));
        play.Do("press PlayGameButton", "toggle opponentToggle 1");
        Assert.Equal("Duel", play.Text("missionsList"));
        play.Do("pick missionsList 0");
        Assert.Equal("Duel", play.Text("gameTitleText"));

        // A new Play on the same folder reads back opponent 1, the toggle state and the Duel list.
        Play again = new Play(play.folder);
        Assert.Equal(1, again.game.opponent);
        again.Do("press PlayGameButton");
        Assert.Equal(1, ((UIStateToggleBtn)again.scene.Field("opponentToggle")).StateNum);
        Assert.Equal("Duel", again.Text("missionsList"));
    }
}
