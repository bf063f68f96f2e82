/*
 * Places friendly and enemy squads on a built mission and checks the enemy's choices through the
 * goalType and goal arrays of the EnemyAIScript on the game object, alongside the squad arrays the
 * game keeps. Each test lets game time pass with "wait" or WaitUntil, then reads positions and
 * flags.
 */
using Xunit;

// the enemy's squads: chasing, taking flags, holding in reserve
public class EnemyAITests
{
    static EnemyAIScript AI(Play play)
    {
        return (EnemyAIScript)play.game.GetComponent(typeof(EnemyAIScript));
    }

    [Fact]
    public void AnAggressiveSquadAttacksTheWeakerSquadInSight()
    {
        Play play = Play.With(new Mission().Friend(-2, 2, 10).Friend(-2, -2, 3).Enemy(2, 0, 8, 60, -1, 1));
        play.Do("wait 1.5");
        // After 1.5 s the enemy has picked goal type 1 aimed at friendly 1, the 3-man squad, not
        // the 10-man one.
        Assert.Equal(1, AI(play).goalType[0]);
        Assert.Equal(1, AI(play).goal[0]);
        play.WaitUntil(() => play.scene.Field<int[]>("friendlyFightList")[1] != -1, 120);
        // Only the weaker squad ends up fighting; friendly 0 stays out of the fight list.
        Assert.Equal(-1, play.scene.Field<int[]>("friendlyFightList")[0]);
    }

    [Fact]
    public void ASquadReachesItsGoalFlagAndTheEnemyWins()
    {
        Play play = Play.With(new Mission().Set(10, 4).Friend(-10, 5, 5).Enemy(0, 0, 5, 10, 0).Flag(3, 0, 3));
        play.WaitUntil(() => play.game.endgame == 2, 120);
        Assert.Equal(5, play.game.buttonDown);
        // Endgame 2 with buttonDown 5 is the pair the lose test also reads, and the enemy stands
        // between x 2.4 and 3.1, by the flag at x 3.
        Assert.InRange(play.game.enemySquadX[0], 2.4f, 3.1f);
    }

    [Fact]
    public void AReserveSquadHoldsUntilAFriendlySquadComesInSight()
    {
        Play play = Play.With(new Mission().Friend(-4, 0, 5).Enemy(3, 0, 5, 20, -1, 1, 1));
        play.Do("wait 3");
        Assert.Equal(1, play.game.enemySquadReserve[0]);
        // The reserve squad has not moved from its start at x 3 after 3 s.
        Assert.Equal(3f, play.game.enemySquadX[0]);
        // Bringing friendly 0 from x -4 to -0.5 makes the enemy take goal type 1 and leave
        // reserve.
        play.DragSquad(0, -0.5f, 0);
        play.WaitUntil(() => AI(play).goalType[0] == 1, 90);
        Assert.Equal(0, play.game.enemySquadReserve[0]);
    }

    [Fact]
    public void ATiredSquadFarFromAVillageRestsWhereItStandsUntilFit()
    {
        Play play = Play.With(new Mission().Paint(8, 6, 0, 7, 1).Friend(-4, 0, 5).Enemy(0, 0, 5, 60, -1, 1, 0, 25));
        play.Do("toggle speedButton 1", "wait 1.5");
        Assert.Equal(1, play.game.enemyResting[0]);
        play.WaitUntil(() => play.game.enemySquadCondition[0] >= 90, 60);
        // Resting keeps the squad at its start x 0 until its condition is back to 90; after that
        // it heads toward the friendly squad at negative x.
        Assert.Equal(0f, play.game.enemySquadX[0]);
        play.Do("wait 1.5");
        Assert.Equal(1, AI(play).goalType[0]);
        Assert.True(play.game.enemySquadX[0] < 0);
    }

    [Fact]
    public void NothingMovesWhilePaused()
    {
        Play play = Play.With(new Mission().Friend(-4, 0, 5).Enemy(4, 0, 5, 60, -1, 1));
        play.DragSquad(0, -4, 4);
        play.Do("wait 1.5", "press PauseButton");
        // These are read after the pause. The enemy has already left x 4, so unchanged values show
        // a halt, not a squad that never started.
        float friendZ = play.game.friendlySquadZ[0];
        float enemyX = play.game.enemySquadX[0];
        Assert.NotEqual(4f, enemyX);
        play.Do("wait 3");
        Assert.Equal(friendZ, play.game.friendlySquadZ[0]);
        Assert.Equal(enemyX, play.game.enemySquadX[0]);
        // After the tap, one second of waiting moves the enemy off the frozen x.
        play.Do("tap 640 400", "wait 1");
        Assert.NotEqual(enemyX, play.game.enemySquadX[0]);
    }
}
