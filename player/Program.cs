// The start: `dotnet run --project player [-- --data DIR --screen WxH --lang LANGUAGE]` loads Loader and
// reads commands, one a line, from the terminal or a pipe; after each it prints what changed on screen.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".hexa-player");
        int width = 1080, height = 1920;
        SystemLanguage language = SystemLanguage.English;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data")
            {
                data = args[i + 1];
            }
            else if (args[i] == "--screen")
            {
                string[] size = args[i + 1].Split('x');
                width = int.Parse(size[0]);
                height = int.Parse(size[1]);
            }
            else if (args[i] == "--lang")
            {
                language = Enum.Parse<SystemLanguage>(args[i + 1], true);
            }
        }
        GamePlayer player = new GamePlayer(data, width, height, language);
        Console.Write(player.Show(null));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
            {
                break;
            }
            Console.Write(player.Do(line));
            if (Engine.QuitRequested)
            {
                break;
            }
        }
        player.Quit();
        return 0;
    }
}
