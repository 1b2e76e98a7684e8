/*
 * Each test starts from a freshly built scene, because the constructor calls Program.Load, which
 * clears the static Engine first. Tests advance time with Program.Run and send input with
 * Program.Press. They then check Engine.objects, the score label and a private BubbleJet field
 * read by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Tests
{
    public Tests() => Program.Load();
    static BubbleJet[] Jets() => Engine.objects.Select(g => g.GetComponent<BubbleJet>()).Where(j => j != null).ToArray();
    static GameObject[] Bubbles() => GameObject.FindGameObjectsWithTag("Bubble");
    static string Score() => GameObject.FindGameObjectWithTag("ScoreText").GetComponent<Text>().text;

    [Fact]
    public void LaunchersShootColouredBubblesAlongTheirForward()
    {
        Program.Run(1.5f);
        BubbleJet jet = Jets()[0];
        // Reads the private field "colors" by reflection, so renaming that field breaks this test.
        var colors = (List<Color>)typeof(BubbleJet).GetField("colors", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(jet);
        Assert.Equal(new[] { -3f, 3f }, Bubbles().Select(b => b.transform.position.x).Distinct().Order());
        Assert.All(Bubbles(), b =>
        {
            Assert.Contains(b.name, jet.bubbleList.Select(t => t.name + "(Clone)"));
            Assert.Contains(b.GetComponent<Renderer>().material.color, colors);
            Assert.Equal(jet.transform.forward * jet.bubbleSpeed, b.GetComponent<Rigidbody>().velocity);
        });
    }

    [Fact]
    public void LaunchersStopAtTheWeightedCrowdCap()
    {
        // Speed 0 keeps every bubble beside its jet, so none reaches the boundary. The test weighs
        // Mega 5, Large 4, Giant 3 and the rest 1, and with a cap of 20 expects a weighted total
        // between 15 and 24.
        foreach (BubbleJet j in Jets()) (j.max_bubbles, j.bubbleSpeed) = (20, 0);
        Program.Run(10);
        Assert.InRange(Bubbles().Sum(b => b.name.StartsWith("Mega") ? 5 : b.name.StartsWith("Large") ? 4 : b.name.StartsWith("Giant") ? 3 : 1), 15, 24);
    }

    [Theory, InlineData(false), InlineData(true)]
    public void ClickOrTouchPopsTheBubbleIntoSplashesThatPlayAndClear(bool touch)
    {
        Program.Run(1.5f);
        GameObject bubble = Bubbles()[0];
        Vector3 at = bubble.transform.position;
        // At x 50 the ray runs from (50, 0, -10) along z. It passes no collider, since it stays
        // far outside even the boundary's radius of 50, so the score must stay unchanged.
        Program.Press(touch, 50, 0);
        Assert.Equal("Popped: 0\nMissed: 0", Score());
        StringWriter output = new();
        // Redirecting the console lets the test read the first line printed by PlayOneShot during
        // the click.
        Console.SetOut(output);
        Program.Press(touch, at.x, at.y);
        Assert.Equal("Popped: 1\nMissed: 0", Score());
        Assert.DoesNotContain(bubble, Engine.objects);
        // A destroyed bubble keeps its transform, so its last position is where the splash clones
        // appear.
        var splashes = Engine.objects.Where(g => g.transform.position.Equals(bubble.transform.position)).ToList();
        Assert.Equal(new[] { "PopSplash(Clone)", "ExplodeSplash(Clone)", "Flash(Clone)" }, splashes.Select(g => g.name));
        Assert.Contains(output.ToString().Split('\n')[0], bubble.GetComponent<Bubble>().popSplash.GetComponent<ExplodeSplash>().popSounds.Select(c => "sound: " + c.name));
        // 2.5 s is past the 2 s DestroyByTime given to every splash template.
        Program.Run(2.5f);
        Assert.All(splashes, g => Assert.DoesNotContain(g, Engine.objects));
    }

    [Theory, InlineData(true), InlineData(false)]
    public void ShortLivedBubblePopsItselfUnscoredOthersAreMissedAtTheBoundary(bool shortLived)
    {
        // The line reads as (name == "Bubble") != shortLived. When shortLived is true it keeps
        // only the plain Bubble; otherwise it removes just that template.
        foreach (BubbleJet j in Jets()) j.bubbleList.RemoveAll(t => t.name == "Bubble" != shortLived);
        Program.Run(5);
        Assert.Equal(shortLived, Engine.objects.Any(g => g.name == "PopSplash(Clone)"));
        Assert.Equal(shortLived, Score() == "Popped: 0\nMissed: 0");
        // y 6 is the boundary trigger's lower edge.
        Assert.All(Bubbles(), b => Assert.True(b.transform.position.y < 6));
    }

    [Fact]
    public void BackgroundIsSetAtStartAndChanges()
    {
        Player player = Camera.main.GetComponent<Player>();
        Renderer background = GameObject.FindGameObjectWithTag("Background").GetComponent<Renderer>();
        Program.Run(Program.Frame);
        Assert.Contains(background.material.name, player.backgrounds.Select(m => m.name));
        // With a single candidate left, any later change can only pick "Dusk".
        player.backgrounds = new() { new() { name = "Dusk" } };
        Program.Run(90);
        Assert.Equal("Dusk", background.material.name);
    }
}
