using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds what a test needs the way the start builds its scenes, then runs frames through the host.
public static class World
{
    // A fresh world holding what the builder makes, woken as at a scene load.
    public static void Build(Action builder)
    {
        Console.SetError(TextWriter.Null);
        Host.Reset();
        UnityEngine.Random.generator = new System.Random(7);
        Host.Build(builder);
    }

    // A scene of the start's, loaded and run for one frame.
    public static void Load(string scene)
    {
        Build(() => { });
        Scenes.Register();
        Host.LoadScene(scene);
        Host.Frame();
    }

    // Player 1 at (4, 5) with the GameManager, the HUD and the camera; the players of a two-player
    // world are returned as Inventory.linkItems and Inventory.link2Items.
    public static GameObject Players(bool twoPlayers = false, Action more = null)
    {
        GameObject link = null;
        Build(() =>
        {
            Scenes.Manager(twoPlayers);
            link = Scenes.Player(true, new Vector3(4, 5, 0), twoPlayers);
            if (twoPlayers)
            {
                Scenes.Player(false, new Vector3(12, 5, 0), true);
            }
            Scenes.MainCamera(new Vector3(8, 6.5f, -10), link);
            more?.Invoke();
        });
        return link;
    }

    public static GameObject[] All(string name) { return Host.Objects().Where(o => o.name == name).ToArray(); }

    public static GameObject One(string name) { return All(name).SingleOrDefault(); }
}
