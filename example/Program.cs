// Starts the game in the data folder named on the command line and plays the commands read
// from standard input (see Scene.cs for them).
using System;
using System.IO;

public static class Program
{
    public static int Main(string[] args)
    {
        string folder = args.Length > 0 ? args[0] : "data";
        Directory.CreateDirectory(folder);
        Directory.SetCurrentDirectory(folder);
        Scene scene = new Scene(Console.Out);
        scene.Start();
        string line;
        while (!scene.quit && (line = Console.ReadLine()) != null)
            scene.Command(line);
        return 0;
    }
}
