// Starts the game's scene and plays the commands read from standard input.
using System;

public static class Program
{
    public static void Main()
    {
        GameScene.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0 && !line.TrimStart().StartsWith("#")) Console.WriteLine("> " + line.Trim());
            try { Commands.Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
        // The program quits at the end of its input, and Unity saves PlayerPrefs on quitting.
        UnityEngine.PlayerPrefs.Save();
    }
}
