// The host: does the engine's part for the game's scripts. It registers the scenes it builds,
// loads the menu, runs frames and takes typed commands from standard input.
using System;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Scenes.Register();
            UnityEngine.Engine.LoadScene("Menu");
            UnityEngine.Engine.RunFrame();
            Console.WriteLine("Warships. Commands: show, click NAME, drag DX DY, release, wait S, quit");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                Console.WriteLine(Host.Command(line));
            }
        }
    }
}
