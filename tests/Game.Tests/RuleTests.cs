/*
 * Checks single rules the game scenes rest on: the nutcracker's set counter, the hand's die, the
 * trap, a nutcracker that stops short, the first clock stage, and the endgame star and footsteps.
 * Several tests start the board through Play.StartBoard and wait on state flags with Play.Until,
 * which fails after 60 seconds of game time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The rules and branches the jobs rest on.
public class RuleTests
{
    [Fact]
    public void SetCounter_ThreeRollsOfOneToSixEach_AlwaysAddUpToFifteenOrEighteen()
    {
        Play.Load("Game");
        NussknackerCountingScript counting = Play.Find<GameController>().nussknackerCountingScript;
        counting.gameObject.SetActive(true);
        Engine.Run(Engine.Step);
        int Roll()
        {
            counting.beschwoerungsRoll();
            int a = int.Parse(counting.beschwoerungstext1.text), b = int.Parse(counting.beschwoerungstext2.text);
            Assert.InRange(a, 1, 6);
            Assert.InRange(b, 1, 6);
            return a + b;
        }
        // One frame after activation the first roll is already shown. Each roll is two dice, so it
        // lies between 2 and 12; for example, 7 then 3 leaves 5 for the third roll.
        int first = int.Parse(counting.textEye1.text) + int.Parse(counting.textEye2.text);
        // A roll that leaves no possible rest never ends, so the rolls run against a time limit.
        bool done = Task.Run(() =>
        {
            Assert.Equal(15, first + Roll() + Roll());
            for (int i = 0; i < 300; i++) Assert.Equal(15, Roll() + Roll() + Roll());
            // Raising movesPer3Matches to 18 changes the sum that every set of three rolls must
            // reach.
            counting.movesPer3Matches = 18;
            for (int i = 0; i < 300; i++) Assert.Equal(18, Roll() + Roll() + Roll());
        }).Wait(20000);
        Assert.True(done, "setCounter did not return");
    }

    [Fact]
    public void Die_WrapsSixToOne_HalfDieStopsAtThree_ShroomedDieNeverRepeatsAndRunsAtHalfSpeed()
    {
        Play.Load("Game");
        HandScript hand = Play.Find<GameController>().handscript1;
        hand.gameObject.SetActive(true);
        List<int> Count(int max, bool schroomed)
        {
            hand.currentCountNumber = max;
            hand.isSchroomed = schroomed;
            int from = Engine.Lines.Count;
            hand.startCount();
            Engine.Run(3);
            Engine.Press(KeyCode.Q);
            Engine.Run(2.5f);
            // Substring(20) skips "[text] Hand1Würfel: ", leaving the shown number.
            return Engine.Lines.Skip(from).Where(l => l.StartsWith("[text] Hand1Würfel: ")).Select(l => int.Parse(l.Substring(20))).ToList();
        }

        List<int> normal = Count(6, false);
        Assert.Contains(1, normal.SkipWhile(n => n != 6));
        // Each number follows from the last as n % max + 1; for example, 6 % 6 + 1 = 1.
        for (int i = 1; i < normal.Count; i++) Assert.Equal(normal[i - 1] % 6 + 1, normal[i]);
        List<int> half = Count(3, false);
        for (int i = 1; i < half.Count; i++) Assert.Equal(half[i - 1] % 3 + 1, half[i]);

        List<int> shroomed = Count(6, true);
        for (int i = 1; i < shroomed.Count; i++) Assert.NotEqual(shroomed[i - 1], shroomed[i]);
        // Shroomed numbers never repeat back to back, and each full block of six holds all six
        // faces. About half as many show in the same time, so 20 plain numbers allow 9 to 11.
        for (int i = 0; i + 6 <= shroomed.Count; i += 6) Assert.Equal(6, shroomed.Skip(i).Take(6).Distinct().Count());
        Assert.InRange(shroomed.Count, normal.Count / 2 - 1, normal.Count / 2 + 1);
    }

    [Fact]
    public void Trap_HoldsThePlayerForOneTurn()
    {
        // The move interval is set through the callback before E is pressed, so it is in place
        // when the board starts.
        GameController gc = Play.StartBoard(1, g => g.nutcrackerMoveInterval = 10);
        Play.Roll(gc.handscript1, 2);
        Play.Until(() => gc.isPlayerTrapped);
        Assert.True(Play.Saw("[sound] Falle(Clone): FalleZu"));
        Play.Until(() => gc.bigTrapInst.activeSelf);
        Assert.Equal(0, gc.bigTrapInst.GetComponent<Animator>().speed);

        // rolled records whether the die started in any frame while the player stayed trapped.
        bool rolled = false;
        Play.Until(() =>
        {
            rolled |= gc.handscript1.isCounting;
            return !gc.isPlayerTrapped;
        });
        Assert.False(rolled);
        Assert.Equal(2, gc.PlayerPos);
        Assert.Equal(1, gc.bigTrapInst.GetComponent<Animator>().speed);
        Play.Until(() => gc.handscript1.isCounting);
    }

    [Fact]
    public void Nutcracker_PassingShortOfThePlayer_DoesNotCatchHim()
    {
        GameController gc = Play.StartBoard();
        int zug = Play.WakeNutcracker(gc);
        // The player stands one field past the nutcracker's count: a count of 4 puts him on field
        // 5, and the nutcracker must stop on field 4 with no jumpscare.
        gc.PlayerPos = zug + 1;

        Play.Until(() => gc.handscript1.isCounting);
        Assert.Equal(gc.spielFelder[zug].position, gc.nutcracker.position);
        Assert.False(Play.Saw("[anim] Jumpscare: Jumpscare"));
    }

    [Fact]
    public void Clock_FirstStageOnlyShowsTheClock_AndGoesOnToTheNextBoard()
    {
        GameController gc = Play.StartBoard();
        // Two sixes carry the player onto the second board, index 1, where the clock shows only
        // its first stage.
        Play.Roll(gc.handscript1, 6);
        Play.Roll(gc.handscript1, 6);
        Play.Until(() => gc.aktuelleKarteIndex == 1);
        Assert.Equal("Clock1", gc.clockAnim.currentState);
        Assert.Equal(1, gc.currenClockState);
        Assert.Equal(0, gc.nutCrackerHurtState);
        Assert.False(Play.Saw("[anim] UhrSchütze: Zielen"));
        Assert.True(gc.karten[1].activeSelf);
    }

    [Fact]
    public void Endgame_StarIgnoresOtherObjects_FootstepsChangeClipPastZMinus61()
    {
        Play.Load("Endgame");
        StarScript star = Play.Find<StarScript>();
        Play.Touch(star, "Stern");
        Assert.False(star.endGameController.isDoubleRollActive);
        Assert.True(star.visuals.activeSelf);

        playerEndGameSoundManager player = Play.Find<playerEndGameSoundManager>();
        // A z of -62 lies past -61, so both steps in 1.1 seconds must use the snow clip.
        player.transform.position = new Vector3(0, 0, -62);
        Engine.Run(1.1f);
        Assert.Equal(2, Engine.Lines.Count(l => l == "[sound] PlayerEndgame: SchrittSchnee"));
        Assert.False(Play.Saw("[sound] PlayerEndgame: SchrittHolz"));
    }
}
