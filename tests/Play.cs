// Drives the game as a player does: from the example's Home scene, through the example's command entry.
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// GameContex and Engine.Logs are static and shared by every test, which is why the assembly turns
/// off parallel test runs.
/// </summary>
static class Play
{
    /// <summary>Resets what the game keeps between scenes and starts in the Home scene.</summary>
    public static string Start()
    {
        // Set before Game.Start so the Home scene reads fresh values; 6 lives at level 1 is what a
        // new game gives.
        GameContex.numLifes = 6;
        GameContex.numScore = GameContex.numCoin = 0;
        GameContex.curLevel = 1;
        GameContex.nextLevel = 2;
        GameContex.isSupperMario = GameContex.isShooting = GameContex.isShield = false;
        GameContex.admodShowReadyScene = true;
        return Game.Start();
    }

    public static string Run(params string[] lines)
    {
        // Gives the state after the last line; null when called with no lines.
        string state = null;
        foreach (var line in lines) state = Game.Run(line);
        return state;
    }

    /// <summary>Home, ready screen, then the level scene with its first frame run.</summary>
    public static string ToLevel() =>
        Run("click HomeButton ButtonPlay", "wait 1", "click ReadyScene ButtonPlay", "wait 1");

    public static string D(string encoded) => EncryptManager.getInstance().decode(encoded);

    public static GameObject Player => GameObject.Find("hero");

    /// <summary>
    /// Sets the local position, with z always 0.
    /// </summary>
    public static void Put(float x, float y) => Player.transform.localPosition = new Vector3(x, y, 0f);

    public static bool Heard(string source) => Engine.Logs.Contains("sound " + source);

    public static string Clip => Player.GetComponent<tk2dSpriteAnimator>().CurrentClip;

    public static string Label(string name) => GameObject.Find(name).GetComponent<UILabel>().text;

    public static int Logged(string encoded) => Count("log " + D(encoded));

    public static int Count(string line) => Engine.Logs.Count(l => l == line);

    public static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>Puts the player above an enemy, to land on its head.</summary>
    public static void Above(string enemy, float height = 1.5f) => Put(Find(enemy).transform.position.x, height);

    /// <summary>Runs from just before the flag pole into it, and waits for the win popup.</summary>
    public static void ReachFlag(params string[] then)
    {
        Put(33.6f, 0.25f);
        Run("key RightArrow 20", "wait 100");
        Run(then);
    }

    /// <summary>The highest the player gets within the given frames.</summary>
    public static float Peak(int frames)
    {
        // Counts the starting height, so a player that only falls returns where it began.
        float peak = Player.transform.position.y;
        for (int i = 0; i < frames; i++)
        {
            Run("wait 1");
            peak = System.Math.Max(peak, Player.transform.position.y);
        }
        return peak;
    }
}
