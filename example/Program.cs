// The start: does the engine's part for the game's scripts. Each line of standard input is one frame
// naming the keys held in it, separated by commas ("right", "right,x", "left shift"); a leading count
// repeats the line ("30 right"). After each line one line of state is printed.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        // A fixed seed makes the random draws the same on every run.
        UnityEngine.Random.generator = new System.Random(494);
        // Scenes must be registered first, because Host.LoadScene looks the name up in its table
        // and has no builder for an unregistered one.
        Scenes.Register();
        Host.LoadScene("s1");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            int count = 1;
            int space = line.IndexOf(' ');
            // A count is taken only when the text before the first space is a whole number. "30
            // right" runs 30 frames holding right. In "left shift" the word "left" is no number,
            // so the whole line stays one key name. A blank line has no space (-1) and keeps count
            // 1.
            if (space > 0 && int.TryParse(line.Substring(0, space), out int repeat))
            {
                count = repeat;
                line = line.Substring(space + 1);
            }
            // Empty names are dropped, so "right,,x" holds right and x, and a blank line runs one
            // frame with no keys held.
            string[] keys = line.Split(',').Select(k => k.Trim()).Where(k => k.Length > 0).ToArray();
            // A count of zero or less runs no frame, but the state line is still printed.
            Host.Frames(count, keys);
            Console.WriteLine(State());
        }
    }

    static string State()
    {
        GameManager gm = GameManager.gm;
        string text = SceneManager.GetActiveScene().name;
        text += " | " + Describe(Inventory.linkItems, RupeeDisplayer.rupeeUI, KeyDisplay.keyUI, BombDisplay.bombUI, true);
        // The scenes set multiPlayer true only for the custom level, so only there a second player
        // block is printed.
        if (gm.multiPlayer)
        {
            text += " | " + Describe(Inventory.link2Items, RupeeDisplayer.rupeeUI_2, KeyDisplay.keyUI_2, BombDisplay.bombUI_2, false);
        }
        text += " | paused " + (gm.gamePaused ? "yes" : "no") + " | game over " + (gm.gameEnd ? "yes" : "no");
        if (Host.errors.Count > 0)
        {
            text += " | script errors " + Host.errors.Count;
        }
        return text;
    }

    static string Describe(Inventory player, RupeeDisplayer rupees, KeyDisplay keys, BombDisplay bombs, bool player1)
    {
        // Without a player there is no Health to read, so a fixed text takes the block's place.
        if (player == null)
        {
            return "no player";
        }
        Health health = player.GetComponent<Health>();
        // The maximum printed is currentMaxHeart multiplied by Health.HEALTH_PER_HEART.
        return player.name + " at " + player.transform.position + " health " + health.currentHealth
            + "/" + health.currentMaxHeart * Health.HEALTH_PER_HEART
            + " | rupees " + Shown(rupees) + " keys " + Shown(keys) + " bombs " + Shown(bombs)
            + " | live weapons A " + GameManager.gm.getCurrentInstanceAmount(0, player1)
            + " B " + GameManager.gm.getCurrentInstanceAmount(1, player1);
    }

    static string Shown(Component counter)
    {
        // A missing counter prints "-". Otherwise its label's text is quoted, so the custom
        // level's starting rupees show as "X 20/50".
        return counter == null ? "-" : "\"" + counter.GetComponent<Text>().text + "\"";
    }
}
