using System;
using System.IO;
using UnityEngine;

// The start: builds the scenes, loads one and runs the commands of a file or of standard input.
public static class Program
{
    public static void Main(string[] args)
    {
        int scene = 3;
        string path = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--scene" && i + 1 < args.Length)
                scene = int.Parse(args[++i]);
            else
                path = args[i];
        }

        Scenes.RegisterAll();
        EngineHost.LoadScene(scene);

        TextReader input = path != null ? new StreamReader(path) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            Commands.Execute(line);
        }
    }
}
