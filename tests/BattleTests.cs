using Xunit;

// squads that meet fight it out, and castles recruit
public class BattleTests
{
    [Fact]
    public void SquadsThatMeetFightUntilOneIsGoneAndACastleRecruitsUpToItsLimit()
    {
        Play play = Play.With(new Mission().Friend(0, 0, 12).Enemy(0.8f, 0, 10, 10));
        play.TapSquad(0);
        // Waits at most 3 s (90 frames) for squad 0 to enter a fight, so the tap alone must lead
        // it to the enemy 0.8 units away.
        play.WaitUntil(() => play.scene.Field<int[]>("friendlyFightList")[0] != -1, 3);
        Assert.Equal("12", play.Text("friendFightNumber"));
        Assert.Equal("10", play.Text("enemyFightNumber"));
        // The fight ends when either squad is deleted. The ranges below show that each side lost
        // at least one man: 12 goes to at most 11, and 10 to at most 9.
        play.WaitUntil(() => play.game.deletedFriendlySquads[0] + play.game.deletedEnemySquads[0] > 0, 60);
        Assert.InRange(play.game.friendlySquadSize[0], 0, 11);
        Assert.InRange(play.game.enemySquadSize[0], 0, 9);

        // a squad on its way that meets two enemy squads goes on once both are beaten
        Play twice = Play.With(new Mission().Friend(0, 0, 20).Enemy(3, 0.45f, 1, 1, -1, 0, 1).Enemy(3, -0.05f, 1, 1, -1, 0, 1).Enemy(10, 5, 3, 10));
        twice.Do("toggle speedButton 1");
        twice.DragSquad(0, 6, 0);
        twice.WaitUntil(() => twice.game.deletedEnemySquads[0] + twice.game.deletedEnemySquads[1] == 2, 60);
        twice.WaitUntil(() => twice.game.friendlySquadPathPosition[0] == -1, 60);
        // Compared to one decimal place, since a squad stops near its path's last cell rather than
        // on it.
        Assert.Equal(6f, twice.game.friendlySquadX[0], 1);

        // recruits 90: a man every 0.1 s of game time; castleLimit 3
        Play castle = Play.With(new Mission().Set(5, 90).Set(14, 3).Paint(10, 0, 0, 1, 1).Friend(0.5f, 0.5f, 5).Enemy(10, 5, 3, 10));
        // The squad of 5 gains three men and reaches castleLimit 3.
        castle.WaitUntil(() => castle.game.friendlySquadSize[0] == 8, 5);
        // Three more seconds would be 30 recruits at this rate. The size stays 8 and no new squad
        // appears, so the limit holds.
        castle.Do("wait 3");
        Assert.Equal(8, castle.game.friendlySquadSize[0]);
        Assert.Equal(1, castle.game.numFriendlySquads);
    }
}
