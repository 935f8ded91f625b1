/*
 * Drives the endgame and game scenes through Play and checks their effects in the shared
 * Engine.Lines log of anim, sound, scene and log entries. Play.Load clears that log and seeds
 * Random with 1, so each count covers one test only.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 16, 17 and 19: the endgame, the decorations and the counting check.
public class EndgameTests
{
    [Fact]
    public void Endgame_StarSpikesFootstepsAndAJumpscareThatReloadsTheScene()
    {
        Play.Load("Endgame");
        StarScript star = Play.Find<StarScript>();
        // Only an object named PlayerEndgame starts the double roll; RuleTests shows that one
        // named Stern leaves the star as it was.
        Play.Touch(star, "PlayerEndgame");
        Assert.True(star.endGameController.isDoubleRollActive);
        Assert.True(star.effects.activeSelf);
        Assert.False(star.visuals.activeSelf);

        Engine.Run(2.1f);
        Assert.Equal(2, Engine.Lines.Count(l => l == "[anim] SpielerStacheln: SpikesOut"));
        Assert.True(Play.Saw("[sound] Stacheln: Stachelsound"));
        Assert.Equal(2, Engine.Lines.Count(l => l == "[sound] PlayerEndgame: SchrittHolz"));

        Play.Find<JumpscareReloadScene>().gameObject.SetActive(true);
        // The single scene entry after 2.9 seconds comes from Play.Load, so the reload lands
        // between 2.9 and 3.1 seconds after the jumpscare is switched on.
        Engine.Run(2.9f);
        Assert.Equal(1, Engine.Lines.Count(l => l == "[scene] Endgame"));
        Engine.Run(0.2f);
        Assert.Equal(2, Engine.Lines.Count(l => l == "[scene] Endgame"));
    }

    [Fact]
    public void Decorations_LevitateFollowThePlayerVaryTheirSpeedAndPopUpAfterTheirDelays()
    {
        Play.Load("Game");
        GameController gc = Play.Find<GameController>();
        Transform stern = Play.Find<Levitation>().transform;
        gc.Player.position = new Vector3(3, 0, 4);
        gc.bigNussKnackerAnim.gameObject.SetActive(true);
        Engine.Run(0.1f);
        Vector3 start = stern.position;
        Transform auge = Play.Find<NutcrackerAugeScript>().transform;
        // (3, 4) has length 5, so an eye facing the player along x and z has a forward x of 3/5 =
        // 0.6 and a forward z of 4/5 = 0.8.
        Vector3 blick = auge.rotation * new Vector3(0, 0, 1);
        Assert.Equal(0.6f, blick.x, 3);
        Assert.Equal(0.8f, blick.z, 3);
        Assert.InRange(Play.Find<RandomAnimSpeed>().GetComponent<Animator>().speed, 0.5f, 1.5f);

        PopUpScript1 baum = Play.Find<PopUpScript1>();
        Assert.Equal(0, baum.GetComponent<Animator>().speed);
        Assert.False(baum.particle.isPlaying);
        Engine.Run(3);
        Assert.NotEqual(start, stern.position);
        Assert.True(baum.GetComponent<Animator>().speed > 0);
        Assert.True(baum.particle.isPlaying);
        Assert.True(Play.Saw("[sound] Tannenbaum: Plopp"));
        // The snowman's delay is longer than the tree's: its pop comes only in the next 1.1
        // seconds.
        Engine.Run(1.1f);
        Assert.True(Play.Saw("[sound] Schneemann: Plopp"));
    }

    [Fact]
    public void TestCounting_LogsThreeRoundsOfThreeRolls()
    {
        Play.Load("Game");
        NussknackerCountingScript counting = Play.Find<GameController>().nussknackerCountingScript;
        counting.gameObject.SetActive(true);
        counting.StartCoroutine(counting.testCounting());
        // No frame runs between StartCoroutine and this read, so all nine entries must be logged
        // in the coroutine's first run.
        string[] rolls = Engine.Lines.Where(l => l.StartsWith("[log] Runde: ")).ToArray();
        Assert.Equal(9, rolls.Length);
        for (int round = 0; round < 3; round++)
        {
            // For example, the third entry of round 1 starts "[log] Runde: 1-2"; each entry ends
            // with a roll after its last space, and a round's three rolls add up to 15.
            Assert.StartsWith("[log] Runde: " + (round + 1) + "-2", rolls[round * 3 + 2]);
            Assert.Equal(15, rolls.Skip(round * 3).Take(3).Sum(l => int.Parse(l.Substring(l.LastIndexOf(' ') + 1))));
        }
    }
}
