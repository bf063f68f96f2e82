/*
 * Drives the orders panel through taps and button presses on loaded missions and checks the squad
 * arrays the game keeps: sizes, positions, deleted flags and group links. Ordering opens the panel
 * on squad 0 and asserts buttonDown is 4, so every order test starts there. Split and join keep
 * the total of men. In friendlySquadGroup, a leader holds 100, a follower holds its leader's
 * index, and an ungrouped squad holds -1.
 */
using Xunit;

// the orders panel's split, join, group and next buttons
public class SquadOrderTests
{
    static Play Ordering(Mission mission)
    {
        Play play = Play.With(mission);
        play.TapSquad(0);
        // The half second lets the panel come up before buttonDown is read.
        play.Do("press CheckSetUpSquad", "wait 0.5");
        Assert.Equal(4, play.game.buttonDown);
        return play;
    }

    [Fact]
    public void SplitThenJoinGivesBackOneSquad()
    {
        Play play = Ordering(new Mission().Friend(0, 0, 11).Friend(-6, 0, 4).Enemy(10, 5, 3, 10));
        // The 11 men split into 6 kept by squad 0 and 5 in a new squad at the next free index, 2,
        // placed 0.4 along x. The panel then closes, so buttonDown is back to -1.
        play.Do("press SplitButton");
        Assert.Equal(3, play.game.numFriendlySquads);
        Assert.Equal(6, play.game.friendlySquadSize[0]);
        Assert.Equal(5, play.game.friendlySquadSize[2]);
        Assert.Equal(0.4f, play.game.friendlySquadX[2], 3);
        Assert.Equal("f2", play.scene.Field<UnityEngine.GameObject[]>("friendlyObject")[2].name);
        Assert.Equal(-1, play.game.buttonDown);

        // Squad 0 stays selected, so the panel reopens without a tap. Joining takes squad 2 back
        // and marks it deleted, and the men count stays 11 + 4 = 15.
        play.Do("press CheckSetUpSquad", "wait 0.5", "press JoinButton");
        Assert.Equal(11, play.game.friendlySquadSize[0]);
        Assert.Equal(1, play.game.deletedFriendlySquads[2]);
        Assert.Equal(15, play.scene.Field<int>("numFriendlyMen"));
    }

    [Fact]
    public void JoinStopsAtTwentyFive()
    {
        Play play = Ordering(new Mission().Friend(0, 0, 20).Friend(0.5f, 0, 10).Enemy(10, 5, 3, 10));
        // 20 + 10 is over the cap, so squad 0 fills to 25, and squad 1 keeps the other 5 and is
        // not deleted.
        play.Do("press JoinButton");
        Assert.Equal(25, play.game.friendlySquadSize[0]);
        Assert.Equal(5, play.game.friendlySquadSize[1]);
        Assert.Equal(0, play.game.deletedFriendlySquads[1]);
    }

    [Fact]
    public void SplittingBesideTheMapEdgeStaysOnTheMap()
    {
        Play play = Ordering(new Mission().Friend(14.6f, 0, 8).Enemy(0, 5, 3, 10));
        // By Mission.Paint's mapping x runs from -13 up to 15, and 14.6 + 0.4 would reach 15, so
        // the new squad keeps x and is offset 0.4 in z instead.
        play.Do("press SplitButton");
        Assert.Equal(14.6f, play.game.friendlySquadX[1], 3);
        Assert.Equal(0.4f, play.game.friendlySquadZ[1], 3);
        Assert.NotEqual(-1, play.game.GetTileLocation(play.game.friendlySquadX[1], play.game.friendlySquadZ[1]));
    }

    [Fact]
    public void HiddenJoinAndSplitButtonsDoNothing()
    {
        Play play = Ordering(new Mission().Friend(0, 0, 1).Friend(-6, 0, 4).Enemy(10, 5, 3, 10));
        // A one-man squad has no men to split off, and squad 1 stands 6 units away, so neither
        // press changes the squads or logs an error.
        play.Do("press JoinButton", "press SplitButton");
        Assert.Equal(2, play.game.numFriendlySquads);
        Assert.Equal(1, play.game.friendlySquadSize[0]);
        Assert.DoesNotContain("error", play.output.ToString());
    }

    [Fact]
    public void NextCyclesBetweenSquadsStandingTogether()
    {
        Play play = Play.With(new Mission().Friend(0, 0, 8).Friend(0.1f, 0, 6).Enemy(10, 5, 3, 10));
        // The two squads overlap, so the tap may pick either one; the test records which.
        play.TapSquad(1);
        int first = play.game.selectedSquad;
        play.Do("wait 1.1");
        // After 1.1 s the next button has moved to z 1.126, where it shows.
        Assert.Equal(1.126f, play.PanelZ("nextButton"));
        play.Do("press NextButton");
        Assert.Equal(1 - first, play.game.selectedSquad);
        play.Do("press NextButton");
        Assert.Equal(first, play.game.selectedSquad);
    }

    [Fact]
    public void ARectangleGroupsTwoSquadsThatMoveTogetherUntilUngrouped()
    {
        Play play = Ordering(new Mission().Friend(-2, 0, 5).Friend(-1, 0, 5).Enemy(10, 5, 3, 10));
        // The rectangle from (-3, -1) to (0, 1) takes in both squads: squad 0 becomes the leader
        // (100) and squad 1 follows it (0).
        play.Do("press GroupButton", "drag " + play.At(-3, -1) + " " + play.At(0, 1));
        Assert.Equal(new[] { 100, 0 }, play.scene.Field<int[]>("friendlySquadGroup")[..2]);

        play.Do("toggle speedButton 1");
        // Only the leader is dragged, yet the follower moves too.
        play.DragSquad(0, -2, 4);
        play.WaitUntil(() => play.game.friendlySquadZ[0] > 1 && play.game.friendlySquadZ[1] > 1, 30);

        play.TapSquad(1);
        play.Do("press CheckSetUpSquad", "wait 0.5", "press UnGroupButton");
        Assert.Equal(new[] { -1, -1 }, play.scene.Field<int[]>("friendlySquadGroup")[..2]);
        float z0 = play.game.friendlySquadZ[0];
        // Once ungrouped, moving squad 1 leaves squad 0 where it stood.
        play.DragSquad(1, -1, -4);
        play.WaitUntil(() => play.game.friendlySquadZ[1] < z0 - 1, 30);
        Assert.Equal(z0, play.game.friendlySquadZ[0]);

        // a leader regrouped away leaves its two others a group of their own
        Play three = Ordering(new Mission().Friend(-2, 0, 5).Friend(-1, 0, 5).Friend(0, 0, 5).Friend(-2, 3, 5).Enemy(10, 5, 3, 10));
        three.Do("press GroupButton", "drag " + three.At(-3, -1) + " " + three.At(1, 1));
        three.TapSquad(3);
        // This rectangle takes in squads 0 and 3, so 0 now leads 3, and 1 leads 2 as the remaining
        // pair.
        three.Do("press CheckSetUpSquad", "wait 0.5", "press GroupButton", "drag " + three.At(-2.5f, -0.5f) + " " + three.At(-1.5f, 3.5f));
        Assert.Equal(new[] { 100, 100, 1, 0 }, three.scene.Field<int[]>("friendlySquadGroup")[..4]);

        // a leader left with no follower joins a new group
        Play four = Ordering(new Mission().Friend(-8.5f, 1.2f, 5).Friend(-8.5f, -1.2f, 5).Friend(-8.5f, -3.6f, 5).Friend(-4.5f, 1.2f, 5).Enemy(10, 5, 3, 10));
        four.Do("press GroupButton", "drag " + four.At(-9, -1.6f) + " " + four.At(-8, 1.6f));
        four.TapSquad(2);
        // This rectangle takes squads 1 and 2 out of squad 0's group, leaving 0 a leader with no
        // follower; the next rectangle groups it with squad 3.
        four.Do("press CheckSetUpSquad", "wait 0.5", "press GroupButton", "drag " + four.At(-9, -4) + " " + four.At(-8, -0.8f));
        four.TapSquad(3);
        four.Do("press CheckSetUpSquad", "wait 0.5", "press GroupButton", "drag " + four.At(-9, 0.8f) + " " + four.At(-4, 1.6f));
        Assert.Equal(new[] { 100, 100, 1, 0 }, four.scene.Field<int[]>("friendlySquadGroup")[..4]);
        four.Do("toggle speedButton 1");
        // Squad 3 is a follower, yet ordering it moves its leader, squad 0, as well.
        four.DragSquad(3, -4.5f, 4);
        four.WaitUntil(() => four.game.friendlySquadZ[0] > 2 && four.game.friendlySquadZ[3] > 2, 30);
        Assert.DoesNotContain("error", four.output.ToString());
    }
}
