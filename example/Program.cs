using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: loads the title, then runs frames from lines of standard input.
/// </summary>
public static class Program
{
    // Reads "N key..." to run N frames holding those keys, or "show" to print the screen
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Run();
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (line.Trim() == "show")
            {
                Console.Write(Engine.Render());
            }
            else if (words.Length > 0 && int.TryParse(words[0], out int frames))
            {
                for (int i = 0; i < frames && !Engine.Quit; i++)
                {
                    Engine.Run(words[1..]);
                }
            }
            else if (words.Length > 0)
            {
                Console.WriteLine("type: N key... (run N frames holding those keys) or show");
            }
        }
    }
}
