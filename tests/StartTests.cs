/*
 * Runs the built game as a separate dotnet process in a fresh temporary folder, writes script
 * commands to its standard input and reads the screen lines it prints, while TimeServerRunning
 * keeps a time server alive for the whole test. The first launch plays the opening minutes, then
 * browses the shop tabs and settings, and the playerprefs.txt it writes is checked after quitting.
 * The second launch in the same folder picks up those prefs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

public class StartTests : Game
{
    [Fact]
    public void ANewPlayerCrushesAndSpendsAndTheSecondLaunchGoesStraightToTheStage()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        string prefs = Path.Combine(folder, "playerprefs.txt");
        using IDisposable server = TimeServerRunning();
        using (Process first = Launch(folder))
        {
            first.StandardInput.Write("0\n0\nwait 3\ntap\nwait 2\ntap\nwait 2\nwait 6\ntap\nwait 2\nclick Cadence\n");
            var screen = new List<string>();
            // Stops once the Cadence click result is the second-to-last line, so the line printed
            // after it is read too.
            while (screen.Count < 2 || !screen[^2].StartsWith("Cadence:"))
            {
                screen.Add(first.StandardOutput.ReadLine());
            }
            Assert.Contains(screen, line => line.Contains("ACCEPT"));
            // Each line starting "coins $" carries a coin total; the Cadence purchase must take
            // exactly 10 from the total before it, so 23 would become 13.
            float[] coins = screen.Where(l => l.StartsWith("coins $")).Select(l => float.Parse(l.Split(' ')[1].Trim('$'))).ToArray();
            Assert.True(coins[^2] > 10);
            Assert.Equal(coins[^2] - 10, coins[^1]);
            Assert.Equal("Cadence:  $20  1 / 2.9s", screen.Last(l => l.StartsWith("Cadence")));
            // The shop's tabs, the collections and the settings, as a new player finds them.
            first.StandardInput.Write("click TabCrusher\nclick Crusher2\nclick Saw1\nwait 1\nclick Vib\nclick Loop\nclick TabItems\nclick TabMachine\n");
            screen.Clear();
            while (screen.Count < 2 || !screen[^2].StartsWith("TabMachine:"))
            {
                screen.Add(first.StandardOutput.ReadLine());
            }
            Assert.DoesNotContain(screen, line => line.StartsWith("cannot click"));
            Assert.Contains(screen, line => line.StartsWith("opened MenuCrusher"));
            Assert.Contains("opened CrusherTuto  Reach level 10  1/10", screen);
            Assert.Contains("Saw1:  1/3", screen);
            Assert.Contains("closed MenuCrusher", screen);
            // The first launch saves the time server's clock once it has answered.
            Until(first, line => File.ReadAllLines(prefs).Contains("firstTime\tint\t1"));
            first.StandardInput.WriteLine("quit");
            // Waiting for exit before reading the file lets the process finish writing it after
            // quit.
            first.WaitForExit();
            Assert.Contains("Vib\tint\t1", File.ReadAllLines(prefs));
            Assert.Contains("Loop\tint\t1", File.ReadAllLines(prefs));
        }
        using (Process second = Launch(folder))
        {
            // On the second launch the first line read is already a coins line when CoinsReward
            // opens, with nothing printed before it.
            Assert.StartsWith("coins", Until(second, line => line.StartsWith("opened CoinsReward"))[0]);
            second.StandardInput.WriteLine("quit");
        }
    }

    static Process Launch(string folder)
    {
        // The temp folder is the working directory, which is where the test looks for
        // playerprefs.txt.
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            WorkingDirectory = folder,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        // Sets http_proxy to loopback port TimePort, so the child's proxied HTTP requests go to
        // that port.
        start.Environment["http_proxy"] = "http://127.0.0.1:" + TimePort;
        return Process.Start(start);
    }

    // Waits a tenth of a second more and reads the screen up to the HUD line, until a line fits.
    static List<string> Until(Process game, Func<string, bool> condition)
    {
        var screen = new List<string>();
        // At most 50 rounds: each sends one wait and checks every line up to the next line
        // starting "coins", then pauses 100 ms of real time so the process can progress.
        for (int i = 0; i < 50; i++)
        {
            game.StandardInput.WriteLine("wait 0.1");
            string line;
            do
            {
                screen.Add(line = game.StandardOutput.ReadLine());
                if (condition(line))
                {
                    return screen;
                }
            }
            while (!line.StartsWith("coins"));
            Thread.Sleep(100);
        }
        // The message holds every line read, so a failure shows what the game printed.
        throw new TimeoutException(string.Join("\n", screen));
    }
}
