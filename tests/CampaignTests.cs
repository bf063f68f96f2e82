/*
 * Drives the game's start-up and store through Play against served campaign data, then checks the
 * alert, list and store texts it shows and the files it leaves in the game folder. Most tests
 * start from Play.FirstStart and wait for the storeButton panel to reach z -6.57 before pressing
 * anything in the store. WaitUntil takes a condition and a limit in seconds.
 */
using System.IO;
using UnityEngine;
using Xunit;

// the campaign downloads and the campaign store
public class CampaignTests
{
    [Fact]
    public void FirstStartDownloadsTutorialsAndListsItsMissions()
    {
        Play play = Play.FirstStart();
        Assert.Contains("alertText: Tutorials is ready to play", play.output.ToString());
        Assert.True(File.Exists(Path.Combine(play.folder, "Tutorials", "Take the Flag.aaw")));
        Assert.Equal("Tutorials", play.Text("directoryList"));
        Assert.Equal("Take the Flag | Hold the Castle | The Forest", play.Text("missionsList"));
        // One entry per mission, in missionsList order; only the second starts as itemObjLocked.
        Assert.Equal("itemObjBlank | itemObjLocked | itemObjBlank", play.Text("playedList"));
    }

    [Fact]
    public void UnreachableServerEndsInCannotConnect()
    {
        Play play = new Play(null, -1);
        // No input is sent, so the alert has to come up from start-up alone within 5 s.
        play.WaitUntil(() => play.game.alert, 5);
        Assert.Equal(20, play.game.buttonDown);
        Assert.Equal("Cannot connect. Please exit game and try later.", play.Text("alertText"));
        // One more frame with the alert up moves buttonDown from 20 to 7, the same value a refused
        // purchase leaves.
        play.scene.Frame();
        Assert.Equal(7, play.game.buttonDown);
    }

    [Fact]
    public void StoreFileIsReadAndANewNoticeShowsOnce()
    {
        Play play = Play.FirstStart();
        play.WaitUntil(() => play.PanelZ("storeButton") == -6.57f, 5);
        Assert.Equal("Welcome! A new campaign is in the store.", play.Text("noticeText"));
        Assert.Equal("1", File.ReadAllText(Path.Combine(play.folder, "notice.txt")).Trim());

        // Reusing play.folder keeps notice.txt, and on this second start the notice text stays
        // empty.
        Play again = new Play(play.folder);
        again.WaitUntil(() => again.PanelZ("storeButton") == -6.57f, 5);
        Assert.Equal("", again.Text("noticeText"));
    }

    [Fact]
    public void UnpaidPurchaseIsRefused()
    {
        Play play = Play.FirstStart();
        play.WaitUntil(() => play.PanelZ("storeButton") == -6.57f, 5);
        // The store opens on the first offered campaign, with its name and price taken from the
        // served store data.
        play.Do("press StoreButton");
        Assert.Equal("Conquest", play.Text("storeNameText"));
        Assert.Equal("$0.99", play.Text("storePriceText"));
        // No Grant was made, so the billing stub's GooglePurchase for this sku fails and the game
        // shows the alert below. No Conquest folder is created.
        play.Do("press StoreOKButton");
        Assert.Equal("Not able to complete the transaction: Please try later.", play.Text("alertText"));
        Assert.Equal(7, play.game.buttonDown);
        Assert.False(Directory.Exists(Path.Combine(play.folder, "Conquest")));
    }

    [Fact]
    public void GrantedPurchaseDownloadsTheCampaign()
    {
        Play play = Play.FirstStart();
        play.WaitUntil(() => play.PanelZ("storeButton") == -6.57f, 5);
        // Grant puts the sku in the stub's granted list, so GooglePurchase adds it to owned
        // instead of failing. The download that follows gets a 10 s limit at the next wait.
        play.scene.billing.Grant("campaign.conquest");
        play.Do("press StoreButton", "press StoreOKButton");
        play.WaitUntil(() => play.game.alert, 10);
        Assert.Equal("Conquest is ready to play", play.Text("alertText"));
        Assert.True(File.Exists(Path.Combine(play.folder, "Conquest", "River Crossing.aaw")));
        Assert.Contains("Conquest", play.Text("directoryList"));

        // bought: the store offers an update, not a second purchase
        play.Do("press AlertOKButton", "press StoreButton");
        // After the alert is dismissed and the store reopened, storeBuyButton sits at z -40, the
        // value the Next and Last test reads for the button at an end of the list.
        Assert.Equal(-40, ((GameObject)play.scene.Field("storeBuyButton")).transform.localPosition.z);
    }

    [Fact]
    public void NoPressPassesTheStoreUnpaid()
    {
        Play play = Play.FirstStart();
        play.WaitUntil(() => play.PanelZ("storeButton") == -6.57f, 5);
        // The first two commands name no button the game reads, so they are only logged.
        // StoreUpdateButton is pressed before and after the store opens, and the log shows it
        // refused as not shown. The closing wait gives any download 5 s to appear.
        play.Do("press DownloadPurchase", "press StoreOKButtonOld", "press StoreUpdateButton", "press StoreButton", "press StoreUpdateButton", "wait 5");
        Assert.False(Directory.Exists(Path.Combine(play.folder, "Conquest")));
        Assert.Contains("cannot read: press DownloadPurchase", play.output.ToString());
        Assert.Contains("cannot read: press StoreOKButtonOld", play.output.ToString());
        Assert.Contains("StoreUpdateButton: its button is not shown", play.output.ToString());
    }

    [Fact]
    public void NextAndLastWalkTheCampaignsAndHideAtTheEnds()
    {
        // A fresh temp folder holds both the served files and, under data, a game folder with an
        // empty Tutorials campaign.
        string store = Path.Combine(Path.GetTempPath(), "store-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(store, "start"));
        // A store file offering three campaigns named A, B and C, in that order, which the Next
        // and Last presses walk through.
        File.WriteAllText(Path.Combine(store, "start", "store.txt"), "Store\n1\n1\nNotice\n3\n1\nA\nfirst\na\nA\n2\nB\nsecond\nb\nB\n3\nC\nthird\nc\nC");
        Directory.CreateDirectory(Path.Combine(store, "data", "Tutorials"));
        // CampaignServer.Start with port 0 binds a free loopback port and returns it. Find trims
        // the leading slash, so a request for /start/store.txt is answered with the file written
        // above.
        Play play = new Play(Path.Combine(store, "data"), CampaignServer.Start(store, 0));
        play.WaitUntil(() => play.PanelZ("storeButton") == -6.57f, 5);

        play.Do("press StoreButton");
        Assert.Equal("A", play.Text("storeNameText"));
        // On the first campaign Last is at z -40 and Next at -8.11. On the last campaign the two
        // swap, and stepping back twice restores the first layout.
        Assert.Equal(-40, play.PanelZ("storeLastButton"));
        Assert.Equal(-8.11f, play.PanelZ("storeNextButton"));
        play.Do("press StoreNext", "press StoreNext");
        Assert.Equal("C", play.Text("storeNameText"));
        Assert.Equal(-40, play.PanelZ("storeNextButton"));
        Assert.Equal(-8.11f, play.PanelZ("storeLastButton"));
        play.Do("press StoreLast", "press StoreLast");
        Assert.Equal("A", play.Text("storeNameText"));
        Assert.Equal(-40, play.PanelZ("storeLastButton"));
        Assert.Equal(-8.11f, play.PanelZ("storeNextButton"));
    }
}
