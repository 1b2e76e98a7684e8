// The start: builds the scene in code and turns typed lines into frames and input.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Fixed step in seconds for every simulated frame. Run turns a duration into whole frames, so
    /// 1.5 s becomes 75 frames of 0.02 s.
    /// </summary>
    public const float Frame = 0.02f;

    public static void Main()
    {
        Player player = Load();
        // Accepted commands are "wait s", "click x y", "touch x y" and "quit", with words split on
        // single spaces. A missing or non-numeric argument makes the index or float.Parse throw.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            string[] w = line.Split(' ');
            float At(int i) => float.Parse(w[i]);
            if (w[0] == "wait") Run(At(1));
            else if (w[0] == "click" || w[0] == "touch") Press(w[0] == "touch", At(1), At(2));
            else if (w[0] == "quit") player.Quit();
            else continue;
            Console.WriteLine(GameObject.FindGameObjectWithTag("ScoreText").GetComponent<Text>().text);
            Console.WriteLine("background: " + GameObject.FindGameObjectWithTag("Background").GetComponent<Renderer>().material.name);
            // The colour is left blank for objects that have no Renderer, because of the
            // null-conditional.
            foreach (GameObject g in Engine.objects) Console.WriteLine($"  {g.name} {g.transform.position} {g.GetComponent<Renderer>()?.material.color}");
        }
    }

    public static void Run(float seconds)
    {
        // Math.Round picks the nearest frame count. Durations under half a frame run no frames at
        // all, and negative durations also run none.
        for (int i = (int)Math.Round(seconds / Frame); i > 0; i--) Engine.Frame(Frame);
    }

    public static void Press(bool touch, float x, float y)
    {
        // The press is held for exactly one frame. It is then cleared and a second frame runs, so
        // behaviours see the button down once and then see it released.
        Vector3 at = new(x, y, 0);
        // A touch also raises mouse button 0, as on phones.
        if (touch) Input.touches.Add(new Touch { position = at });
        (Input.mouseDown, Input.mousePosition) = (true, at);
        Run(Frame);
        Input.touches.Clear();
        Input.mouseDown = false;
        Run(Frame);
    }

    public static Player Load()
    {
        // Clearing first lets Load be called repeatedly, once per test, with no leftover objects,
        // timers or time.
        Engine.Clear();
        GameObject camera = Make("Main Camera", "MainCamera", new(0, 0, -10));
        camera.AddComponent<Camera>();
        Player player = camera.AddComponent<Player>();
        foreach (string n in new[] { "Meadow", "Ocean", "Night" }) player.backgrounds.Add(new() { name = n });
        Make("Background", "Background", default).AddComponent<Renderer>();
        Make("ScoreText", "ScoreText", default).AddComponent<Text>();
        // Splash templates are not passed to Make, so they are not in Engine.objects. They never
        // run Start or Update and cannot be found by tag; they only serve as originals for
        // Instantiate.
        GameObject pop = Splash("PopSplash", true), explode = Splash("ExplodeSplash", true), flash = Splash("Flash", false);
        List<GameObject> bubbles = new();
        foreach (string n in new[] { "Bubble", "GiantBubble", "LargeBubble", "MegaBubble" })
        {
            // Bubble templates are also kept out of the scene. Only the clones fired by the jets
            // are found by the "Bubble" tag.
            GameObject b = new(n) { tag = "Bubble" };
            b.AddComponent<Rigidbody>();
            b.AddComponent<Renderer>().material = new() { name = n };
            b.AddComponent<Collider>();
            Bubble bubble = b.AddComponent<Bubble>();
            (bubble.popSplash, bubble.expodeSplash, bubble.flash) = (pop, explode, flash);
            // Only the plain Bubble template gets life set to 2; the other three keep Bubble's
            // default.
            if (n == "Bubble") bubble.life = 2;
            bubbles.Add(b);
        }
        // Two jets sit at x -3 and x 3, six units below the origin, and fire upward at speed 4.
        // Both share the same four templates.
        foreach (float x in new[] { -3f, 3f })
        {
            BubbleJet jet = Make("BubbleJet", "Untagged", new(x, -6, 0)).AddComponent<BubbleJet>();
            jet.transform.forward = new(0, 1, 0);
            jet.bubbleSpeed = 4;
            jet.bubbleList.AddRange(bubbles);
        }
        // This trigger sphere is centred at y 56 with radius 50, so its lower edge is at y 6. A
        // bubble of radius 0.5 on the x = 0 axis enters it once its centre passes y 5.5, because
        // the radii sum to 50.5.
        Collider boundary = Make("Boundary", "Untagged", new(0, 56, 0)).AddComponent<Collider>();
        (boundary.radius, boundary.isTrigger) = (50, true);
        boundary.gameObject.AddComponent<DestroyByBoundary>();
        return player;
    }

    static GameObject Splash(string name, bool sound)
    {
        GameObject s = new(name);
        s.AddComponent<DestroyByTime>().time = 2;
        // Flash has no sound source; like the other splashes, it is only removed after 2 seconds.
        if (!sound) return s;
        s.AddComponent<AudioSource>();
        s.AddComponent<ExplodeSplash>().popSounds.AddRange(new AudioClip[] { new() { name = "pop" }, new() { name = "plop" } });
        return s;
    }

    static GameObject Make(string name, string tag, Vector3 at)
    {
        GameObject g = new(name) { tag = tag };
        g.transform.position = at;
        Engine.objects.Add(g);
        return g;
    }
}
