/*
 * Checks which entries of the fog array are set: a null entry is a cleared cell. Fogged counts the
 * set entries and gives 0 when there is no array at all.
 */
using System;
using Xunit;

// the fog of war
public class FogTests
{
    static int Fogged(Play play)
    {
        return play.scene.fog.fog == null ? 0 : Array.FindAll(play.scene.fog.fog, f => f != null).Length;
    }

    [Fact]
    public void TheFogLiftsRoundTheSquadsAndWhereTheyGo()
    {
        Play play = Play.FirstStart();
        play.Load(0);
        Assert.Null(play.scene.fog.fog[172]);
        Assert.NotNull(play.scene.fog.fog[27]);
        Assert.NotNull(play.scene.fog.fog[179]);
        play.DragSquad(0, -5.5f, 1.2f);
        play.WaitUntil(() => play.game.friendlySquadPathPosition[0] == -1, 120);
        // Cell 179 clears once the squad arrives, while cell 27 stays fogged.
        Assert.Null(play.scene.fog.fog[179]);
        Assert.NotNull(play.scene.fog.fog[27]);
    }

    [Fact]
    public void NoFogAboveSight92AndANewMissionStartsFogged()
    {
        Play play = Play.With(new Mission().Set(6, 95).Friend(0, 0, 5).Enemy(10, 5, 3, 10));
        Assert.Equal(0, Fogged(play));
        play.Do("press MainMenuButton");
        // A sight of 95 leaves no fog; back at the main menu all 448 cells are set and stay so.
        Assert.Equal(448, Fogged(play));
        play.Do("wait 1");
        Assert.Equal(448, Fogged(play));
    }
}
