using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the scenes of player/ as the program does: keys pressed, frames run.
static class Play
{
    public static void Load(string scene, int seed = 1)
    {
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        Engine.quit = false;
        Engine.Lines.Clear();
        Engine.LoadScene(scene);
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>(true);

    public static bool Saw(string line) => Engine.Lines.Contains(line);

    // Runs frames until done holds; fails after the given game time.
    public static void Until(Func<bool> done, float seconds = 60)
    {
        for (float t = 0; !done(); t += Engine.Step)
        {
            Assert.True(t < seconds, "timed out");
            Engine.Run(Engine.Step);
        }
    }

    // Plays the elf's talk through with Q and opens the present with E: the board game starts.
    public static GameController StartBoard(int seed = 1, Action<GameController> before = null)
    {
        Load("Game", seed);
        GameController gc = Find<GameController>();
        PressToOpenPresent present = Find<PressToOpenPresent>();
        Until(() =>
        {
            if (!present.gameObject.activeSelf) Engine.Press(KeyCode.Q);
            return present.gameObject.activeSelf;
        });
        before?.Invoke(gc);
        Engine.Press(KeyCode.E);
        return gc;
    }

    // Calls the star's trigger as the physics would when an object of that name enters it.
    public static void Touch(StarScript star, string name)
    {
        Collider other = new GameObject(name).AddComponent<Collider>();
        typeof(StarScript).GetMethod("OnTriggerEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(star, new object[] { other });
    }

    // Stops the hand's die when it shows the number.
    public static void Roll(HandScript hand, int number)
    {
        Until(() => hand.gameObject.activeInHierarchy && hand.isCounting && hand.text.text == number.ToString());
        Engine.Press(hand.isSecondHand ? KeyCode.E : KeyCode.Q);
        Until(() => !hand.isCounting);
    }

    // Two turns on the first board, to fields 1 and 3; the event card is drawn, a key burns it and
    // the big nutcracker appears. Returns the nutcracker's first roll, once it is counted.
    public static int WakeNutcracker(GameController gc)
    {
        Roll(gc.handscript1, 1);
        Roll(gc.handscript1, 2);
        Until(() => Saw("[sound] Ereigniskarte1: KarteZiehen"));
        Engine.Run(1.5f);
        Engine.Press(KeyCode.Space);
        Until(() => gc.spielKartenScripts[0].isBurned);
        Until(() => gc.nussknackerCountingScript.isCounting);
        Until(() => !gc.nussknackerCountingScript.isCounting);
        return gc.nussknackerCountingScript.getCurrentZug();
    }
}
