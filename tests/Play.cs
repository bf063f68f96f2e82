// Plays the game through the example's scene (Scene.cs) in a fresh data folder, against the
// campaign server stand-in serving stubs/campaigns. Tests run one at a time: the engine's
// scene, time and the current folder are shared.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
    public static readonly string Root = FindRoot();
    /// <summary>
    /// One server for all tests, on a port taken at start.
    /// </summary>
    static readonly int port = CampaignServer.Start(Path.Combine(Root, "stubs", "campaigns"), 0);

    public readonly string folder;
    public readonly StringWriter output = new StringWriter();
    public readonly Scene scene;

    // starts the game in a folder (a new one when null); serverPort 0 = the sample campaigns, -1 = none
    public Play(string folder = null, int serverPort = 0)
    {
        this.folder = folder ?? Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(this.folder);
        // The tests read the game's files from this folder.
        Directory.SetCurrentDirectory(this.folder);
        // The proxy sends the game's requests to the local server. At -1 it gets a port just
        // freed, so the connection is refused.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + (serverPort == 0 ? port : serverPort == -1 ? ClosedPort() : serverPort));
        scene = new Scene(output);
        scene.Start();
    }

    public EditorGUIScript game { get { return scene.game; } }

    // a first start: waits for the Tutorials download and closes its alert
    public static Play FirstStart()
    {
        Play play = new Play();
        // Waits up to 20 s (600 frames) for the Tutorials download's alert.
        play.WaitUntil(() => play.game.alert && play.game.buttonDown == 7, 20);
        play.Do("press AlertOKButton");
        return play;
    }

    // a start in a folder holding one mission of the test's own
    public static Play With(Mission mission)
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
        mission.Save(Path.Combine(folder, "Tutorials"), "Test");
        Play play = new Play(folder);
        play.Load(0);
        return play;
    }

    static int ClosedPort()
    {
        // Port 0 lets the system choose. Stopping the listener leaves that port with nothing
        // listening.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int free = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return free;
    }

    static string FindRoot()
    {
        string dir = AppContext.BaseDirectory;
        // Walks up from the build output to the folder holding Game.sln. If there is none, the
        // directory reaches null and Path.Combine throws.
        while (!File.Exists(Path.Combine(dir, "Game.sln")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }

    public void Do(params string[] commands)
    {
        foreach (string command in commands)
            scene.Command(command);
    }

    // the title's Play, a mission of the list, the intro's OK and a tap on the quote
    public void Load(int row)
    {
        Do("press PlayGameButton", "pick missionsList " + row, "press IntroOKButton", "tap 640 400");
    }

    public void WaitUntil(Func<bool> done, float seconds)
    {
        // 30 frames per second of game time: 3 s is 90 frames. done is checked once more after the
        // loop so the assertion sees the final state.
        for (int frames = (int)(seconds * 30); frames > 0 && !done(); frames--)
            scene.Frame();
        Assert.True(done(), "not within " + seconds + " s:\n" + output);
    }

    // the screen pixels of a world point, as "X Y"
    public string At(float x, float z)
    {
        Vector3 p = game.camera.WorldToScreenPoint(new Vector3(x, 0, z));
        // Invariant culture keeps a comma out of the numbers. Each value is rounded to a whole
        // pixel.
        return string.Format(CultureInfo.InvariantCulture, "{0:0} {1:0}", p.x, p.y);
    }

    // a tap that lands on a friendly squad (its piece stands a little above its point)
    public void TapSquad(int n)
    {
        Do("tap " + At(game.friendlySquadX[n], game.friendlySquadZ[n] + 0.3f));
    }

    public void DragSquad(int n, float x, float z)
    {
        // The drag starts on the squad's piece, with the same 0.3 offset as TapSquad.
        Do("drag " + At(game.friendlySquadX[n], game.friendlySquadZ[n] + 0.3f) + " " + At(x, z));
    }

    public string Text(string field)
    {
        return scene.Texts()[field];
    }

    public float PanelZ(string field)
    {
        return ((GameObject)scene.Field(field)).transform.localPosition.z;
    }
}

// a mission file of the test's own: grass everywhere unless painted
public class Mission
{
    /// <summary>
    /// 16 values, the order loadGame reads them in.
    /// </summary>
    public string settings = "0,0,0,0,50,0,30,0,0,0,0,0,0,1,0,0";
    /// <summary>
    /// 448 tiles, 28 by 16. '!' is 33, which Paint writes for type 1.
    /// </summary>
    readonly char[] tiles = new string('!', 448).ToCharArray();
    /// <summary>
    /// 1792 corners, 56 by 32. ' ' is 32, below any value Corner writes (type + 33).
    /// </summary>
    readonly char[] corners = new string(' ', 1792).ToCharArray();
    readonly List<string> friendly = new List<string>();
    readonly List<string> enemy = new List<string>();
    readonly List<string> flags = new List<string>();

    // one of the 16 numbers of line 2 (loadGame's order: 6 playerSight, 10 enemyEndgameGoal+1 ...)
    public Mission Set(int index, int value)
    {
        string[] values = settings.Split(',');
        values[index] = value.ToString();
        settings = string.Join(",", values);
        return this;
    }

    // the tiles from (x0, z0) to (x1, z1), world units
    public Mission Paint(int type, int x0, int z0, int x1, int z1)
    {
        // Tile index is x + 13 plus (7 - z) rows of 28. For example, (0, 0) is 13 + 7 * 28 = 209.
        // A point off the map throws, because the array index is out of range.
        for (int x = x0; x < x1; x++)
            for (int z = z0; z < z1; z++)
                tiles[x + 13 + (7 - z) * 28] = (char)(type + 32);
        return this;
    }

    // the corner (a half tile) under the world point x, z
    public Mission Corner(float x, float z, int type)
    {
        // On the half-tile grid 56 wide, (2.2, 0.2) gives 30 + 15 * 56 = 870.
        corners[(int)Math.Floor(26 + x * 2) + (int)Math.Floor(16 - z * 2) * 56] = (char)(type + 33);
        return this;
    }

    public Mission Friend(float x, float z, int size)
    {
        // Coordinates are saved in thousandths: -4.5 is saved as -4500.
        friendly.Add(Thousands(x) + "," + Thousands(z) + "," + size + ",100,-1");
        return this;
    }

    public Mission Enemy(float x, float z, int size, int sight, int goal = -1, int aggressive = 0, int reserve = 0, int condition = 100)
    {
        // The goal is saved plus 1, so "no goal" (-1) is saved as 0.
        enemy.Add(Thousands(x) + "," + Thousands(z) + "," + size + "," + sight + "," + (goal + 1) + "," + condition + "," + aggressive + "," + reserve + ",-1");
        return this;
    }

    public Mission Flag(float x, float z, int type, int mobile = 0)
    {
        // The 0.27 and 1.08 offsets are added to the flag's point before saving.
        flags.Add(Thousands(x + 0.27f) + "," + Thousands(z + 1.08f) + "," + type + "," + mobile);
        return this;
    }

    static string Thousands(float f)
    {
        return ((int)Math.Round(f * 1000)).ToString();
    }

    public void Save(string folder, string name)
    {
        Directory.CreateDirectory(folder);
        List<string> lines = new List<string> { "AAoW v .5", settings, "none", "Tests", "\u0001", "!", new string(tiles), new string(corners), name };
        // The counts are saved plus 32, like the tile characters.
        lines.Add((friendly.Count + 32) + "," + (enemy.Count + 32) + "," + (flags.Count + 32));
        lines.AddRange(friendly);
        lines.AddRange(enemy);
        lines.AddRange(flags);
        File.WriteAllText(Path.Combine(folder, name + ".aaw"), string.Join("\n", lines) + "\n");
    }
}
