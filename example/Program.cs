// Starts the game: the save folder is the first argument, else the current folder. Commands are
// read from standard input, one a line, until it ends.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        string saveDir = args.Length > 0 ? args[0] : ".";
        System.IO.Directory.CreateDirectory(saveDir);
        Host.Start(saveDir);
        for (string line; (line = Console.ReadLine()) != null; )
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            Host.Run(line);
        }
    }
}
