/*
 * Reads --data and --seed pairs, defaulting to a temp-folder data directory and the tick count. It
 * then boots GameHost and runs each input line as a command until end of input or "quit", printing
 * non-empty replies.
 */
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = null;
        int seed = Environment.TickCount;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
        }
        if (data == null)
        {
            data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sudoku-data");
        }
        System.IO.Directory.CreateDirectory(data);
        GameHost.Boot(data, seed);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            string output = GameHost.Run(line);
            if (output.Length > 0) Console.Write(output);
        }
        return 0;
    }
}
