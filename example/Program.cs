/*
 * Presses a main-menu button by message and prints which scene that leaves active. Only when scene
 * 2 is up does it build the game, give four controllers fixed axis values and run the game for a
 * span of game time, printing one status line per game second.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

// The start: does what the Unity editor does with the game's scripts. Arguments: the menu button pressed,
// then the seconds to play, the accelerator and the steering axis of the players' controllers.
public static class Program
{
    private static readonly string[] controlNames = { "steer", "accel", "gear", "navi", "horn", "wiper", "air", "light", "door" };

    public static void Main(string[] args)
    {
        // With no argument the button is StartGame; the stub logs an error when no menu script has
        // a method of that name.
        Scenes.buildMenu().SendMessage(args.Length > 0 ? args[0] : "StartGame");
        int scene = SceneManager.GetActiveScene().buildIndex;
        Console.WriteLine(Application.quitting ? "the game quits" : scene == 0 ? "nothing loaded" : "scene " + scene + " loaded" + (scene == 3 ? ": the credits (empty)" : ""));
        if (Application.quitting || scene != 2)
        {
            return;
        }

        LevelGenerator level = Scenes.buildGame();
        Input.joystickNames = Enumerable.Range(1, 4).Select(i => "Controller " + i).ToArray();
        Input.axes["Vertical"] = args.Length > 2 ? float.Parse(args[2]) : 1;
        Input.axes["Horizontal"] = args.Length > 3 ? float.Parse(args[3]) : 0;
        GameManager.instance.startGame();
        float nextReport = 0;
        // By default this is 90 seconds in 0.02 s frames, about 4500 frames; the loop also stops
        // once the game calls Application.Quit.
        Engine.run(args.Length > 1 ? float.Parse(args[1]) : 90, 0.02f, () =>
        {
            if (Time.time >= nextReport)
            {
                // Stepping the mark by one keeps reports near whole seconds: the first comes on
                // the first frame, then at 1 s, 2 s and so on.
                nextReport += 1;
                report(level);
            }
        });
    }

    private static void report(LevelGenerator level)
    {
        GameManager game = GameManager.instance;
        AudioSource[] sources = SoundManager.instance.GetComponents<AudioSource>();
        Index2D chunk = (Index2D)typeof(LevelGenerator).GetMethod("getCarChunk", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(level, null);
        int[] assigned = ControlAssign.playerAssignments;
        // For each player, joins the names of the controls whose assignment equals that player;
        // entries 0 and 1 at the first two indices put steer under P1 and accel under P2.
        string controls = string.Join(" ", Enumerable.Range(0, game.numPlayers).Select(p => "P" + (p + 1) + ":" + string.Join(",", Enumerable.Range(0, assigned.Length).Where(i => assigned[i] == p).Select(i => controlNames[i]))));
        Console.WriteLine($"[{Time.time:F0}s] time left {game.timeLeft():F0}, tiles left {game.tilesLeft()}, car {level.car.transform.position} in chunk ({chunk.x}, {chunk.z}), {controls}, radio {sources[0].clip.name} {sources[0].volume:F2} static {sources[1].volume:F2}, flies {GameObject.FindGameObjectsWithTag("Fly").Length}, NPC cars {GameObject.FindGameObjectsWithTag("NPC").Length}");
    }
}
