/*
 * Plays one scene over the console: prints the intro, then echoes each input line with its reply
 * until input ends.
 */
using System;

public static class Program
{
    public static void Main()
    {
        Play play = new Play();
        Console.WriteLine(play.Intro());
        for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
        {
            Console.WriteLine("> " + line);
            Console.WriteLine(play.Do(line));
        }
    }
}
