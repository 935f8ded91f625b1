using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 5 to 15: the elf, the present and the board game up to the Santa cutscene.
public class BoardTests
{
    [Fact]
    public void Elf_TalksThreeTimes_PutsThePresentOnTheTable_AndTurnsTheRadioBackOn()
    {
        Play.Load("Game");
        WichtelTalkScript elf = Play.Find<WichtelTalkScript>();
        CamController cam = Play.Find<CamController>();
        Play.Until(() => elf.textScript.isWriting);
        Assert.False(Play.Find<WichtelAnimController>().gameObject.activeSelf);
        Assert.True(Play.Saw("[anim] Radio: RadioTurnOff"));
        Assert.Same(cam.targetRotSaves[2], cam.targetRotation);

        GameObject prompt = elf.pressQToOpenPresent;
        Play.Until(() =>
        {
            if (!prompt.activeSelf) Engine.Press(KeyCode.Q);
            return prompt.activeSelf;
        });
        Assert.True(Play.Saw("[anim] Wichtel: StandUpWichtel3"));
        Assert.True(Play.Saw("[anim] Wichtel: StandUpWichtel5"));
        Assert.True(Play.Saw("[anim] Wichtel: StandUpWichtel7"));
        Assert.Same(cam.targetRotSaves[0], cam.targetRotation);
        Assert.True(elf.presentOnTable.activeSelf);
        Assert.True(Play.Saw("[anim] Radio: RadioTurnOn"));
        Assert.False(elf);
    }

    [Fact]
    public void Present_EOpensIt_AndStartsTheBoardGame_OrTheEndCutscene()
    {
        GameController gc = Play.StartBoard();
        Assert.True(Play.Saw("[anim] GeschenkHinweis: TextAnim2"));
        Assert.True(gc.text.gameObject.activeSelf);
        Play.Until(() => gc.handscript1.isCounting);

        Play.Load("Endgame");
        Engine.Run(0.1f);
        EndCutsceneScript cutscene = Play.Find<EndCutsceneScript>();
        Assert.Equal(0, cutscene.anim.speed);
        Engine.Press(KeyCode.E);
        Assert.Equal(1, cutscene.anim.speed);
        Assert.Equal("EndCutscene", cutscene.anim.currentState);
    }

    [Fact]
    public void BoardSetUp_ShowsTheCurrentBoard_PopsItsFieldsUpOneAfterAnother()
    {
        GameController gc = Play.StartBoard(1, g => g.karten[0].GetComponent<KarteScript>().schrooms[0].SetActive(false));
        Engine.Run(0.5f);
        Assert.True(gc.karten[0].activeSelf);
        Assert.All(gc.karten.Skip(1), karte => Assert.False(karte.activeSelf));
        Assert.True(gc.karten[0].GetComponent<KarteScript>().schrooms[0].activeSelf);
        Assert.True(gc.spielFelder[0].GetComponent<FeldScript>().isPoppedUp);
        Assert.False(gc.spielFelder[gc.maxFelder - 1].GetComponent<FeldScript>().isPoppedUp);
        Assert.Equal(0, gc.PlayerPos);
        Assert.Equal(gc.spielFelder[0].position, gc.Player.position);

        Engine.Run(4);
        Assert.All(gc.spielFelder, feld => Assert.True(feld.GetComponent<FeldScript>().isPoppedUp));
    }

    [Fact]
    public void RollAndMove_QStopsTheDie_AndThePlayerJumpsThatManyFields()
    {
        GameController gc = Play.StartBoard();
        Play.Roll(gc.handscript1, 3);
        Assert.Equal(3, gc.handscript1.currentNumber);
        Play.Until(() => gc.isZugDone);
        Assert.Equal(3, gc.PlayerPos);
        Assert.Equal(gc.spielFelder[3].position, gc.Player.position);
        Assert.All(gc.spielFelder.Take(4), feld => Assert.Same(gc.visitedMaterial, feld.GetComponent<MeshRenderer>().material));
        Assert.NotSame(gc.visitedMaterial, gc.spielFelder[4].GetComponent<MeshRenderer>().material);
    }

    [Fact]
    public void Fields_DoubleRollGivesTwoDice_HalfGivesAHalfDie()
    {
        GameController gc = Play.StartBoard(1, g => g.nutcrackerMoveInterval = 10);
        Play.Roll(gc.handscript1, 4);
        Play.Until(() => gc.isZugDone);
        Assert.True(gc.doubleWuerfelNextZug);
        Assert.True(Play.Saw("[sound] DoppelwurfEffekt(Clone): Doppelwurf"));

        Play.Until(() => gc.handscript2.isCounting);
        Assert.Same(gc.doubleWuerfel, gc.handscript2.cubeMesh.material);
        Play.Roll(gc.handscript1, 1);
        Play.Roll(gc.handscript2, 2);
        Play.Until(() => gc.PlayerPos == 7 && gc.isZugDone);
        Assert.True(Play.Saw("[sound] HalbwurfEffekt(Clone): Halbwurf"));

        Play.Until(() => gc.handscript1.isCounting);
        Assert.Equal(3, gc.handscript1.currentCountNumber);
        Assert.Same(gc.halfWuerfel, gc.handscript1.cubeMesh.material);
        Assert.False(gc.handscript2.gameObject.activeSelf);
    }

    [Fact]
    public void EventCard_IsDrawnAndShownUntilAKey_ThenBurnt_AndTheBigNutcrackerAppears()
    {
        GameController gc = Play.StartBoard();
        SpielKartenScript card = gc.spielKartenScripts[0];
        Play.Roll(gc.handscript1, 1);
        Play.Roll(gc.handscript1, 2);
        Play.Until(() => Play.Saw("[sound] Ereigniskarte1: KarteZiehen"));
        Engine.Run(3);
        Assert.Equal(card.zielTransform.position, card.transform.position);
        Assert.False(card.isBurned);
        Assert.False(gc.bigNussKnackerAnim.gameObject.activeSelf);

        Engine.Press(KeyCode.Space);
        Assert.True(gc.bigNussKnackerAnim.gameObject.activeSelf);
        Play.Until(() => card.isBurned);
        Assert.Equal("BurnCard", card.GetComponent<Animator>().currentState);
    }

    [Fact]
    public void Nutcracker_RollsWalksAndCatchesThePlayer_ThenTheBoardResetsAndPlayGoesOn()
    {
        GameController gc = Play.StartBoard();
        int zug = Play.WakeNutcracker(gc);
        // The eyes count through the die values and wrap, they never show wuerfelMax + 1.
        string[] eyes = Engine.Lines.SkipWhile(l => !l.EndsWith("BigNutCrackerAnim2")).Where(l => l.StartsWith("[text] Auge")).ToArray();
        Assert.NotEmpty(eyes);
        Assert.All(eyes, l => Assert.InRange(int.Parse(l.Substring(l.LastIndexOf(' ') + 1)), 1, gc.nussknackerCountingScript.wuerfelMax));
        gc.PlayerPos = zug;

        Play.Until(() => gc.nutcracker.position.Equals(gc.spielFelder[zug].position));
        Play.Until(() => Play.Saw("[anim] Jumpscare: Jumpscare"), 0.2f);
        Assert.Equal("BigNutCrackerJumpscareStart1", gc.bigNussKnackerAnim.currentState);
        Assert.True(gc.jumpscareSetter.jumpscares[0].activeSelf);
        Engine.Run(0.2f);
        Assert.False(gc.gameObject.activeSelf);

        Play.Until(() => gc.gameObject.activeSelf);
        Assert.False(gc.jumpscares[0].activeSelf);
        Assert.Equal(0, gc.PlayerPos);
        Assert.Equal(gc.spielFelder[0].position, gc.Player.position);
        Play.Until(() => gc.handscript1.isCounting);
    }

    [Fact]
    public void BoardEnd_ClockStageThreeShootsTheNutcracker_TheNextBoardFollows_TheDieCountsFaster()
    {
        GameController gc = Play.StartBoard(1, g => { g.aktuelleKarteIndex = 2; g.currenClockState = 2; });
        Play.Until(() => gc.handscript1.isCounting);
        float countSpeed = gc.handscript1.countSpeed;
        Play.Roll(gc.handscript1, 6);
        Play.Roll(gc.handscript1, 6);
        Play.Until(() => Play.Saw("[log] Ende der Karte erreicht"));
        Assert.Equal(11, gc.PlayerPos);
        Play.Until(() => gc.clockAnim.currentState != null);
        Assert.Equal("Clock3", gc.clockAnim.currentState);

        Play.Until(() => gc.aktuelleKarteIndex == 3);
        Assert.Equal(1, gc.nutCrackerHurtState);
        Assert.Equal(0, gc.currenClockState);
        Assert.Equal("BigNutCruckerGetDamage12", gc.bigNussKnackerAnim.currentState);
        Assert.Equal("TreeWalkAway", gc.baumAnim.currentState);
        Assert.Equal(1, gc.baumAnim.speed);
        Assert.True(gc.karten[3].activeSelf);
        Assert.False(gc.karten[2].activeSelf);

        Play.Until(() => gc.handscript1.isCounting);
        Assert.True(gc.handscript1.countSpeed > countSpeed);
    }

    [Fact]
    public void LastBoard_ShowsAWindowOfFields_SinksThemBehindTheNutcracker_AndTheSecondShotEndsIt()
    {
        GameController gc = Play.StartBoard(1, g =>
        {
            g.aktuelleKarteIndex = 5;
            g.nutCrackerHurtState = 1;
            g.currenClockState = 2;
            g.daemonenIndex = g.daemonen.Length - 1;
        });
        GameObject lastDaemon = gc.daemonen[gc.daemonen.Length - 1];
        Engine.Run(3);
        Assert.True(gc.spielFelder[6].GetComponent<FeldScript>().isPoppedUp);
        Assert.False(gc.spielFelder[7].GetComponent<FeldScript>().isPoppedUp);
        Play.Roll(gc.handscript1, 6);
        Play.Until(() => gc.isZugDone);
        Assert.True(gc.spielFelder[12].GetComponent<FeldScript>().isPoppedUp);
        Assert.False(gc.spielFelder[13].GetComponent<FeldScript>().isPoppedUp);

        Play.Roll(gc.handscript1, 6);
        Play.Until(() => Play.Saw("[sound] Ereigniskarte1: KarteZiehen"));
        Engine.Run(1.5f);
        Engine.Press(KeyCode.Space);
        Play.Until(() => Play.Saw("[anim] Feld0: FeldSinkIn"));
        FireAtHomeScript fire = gc.nussknackerCountingScript.fireBackground.GetComponent<FireAtHomeScript>();
        Assert.True(fire.fireEffects[0].isPlaying);
        Assert.True(Play.Saw("[anim] GroßerNussknacker: BigNutCrackerAnim4"));
        Engine.Run(2.5f);
        Assert.False(gc.spielFelder[0].gameObject.activeSelf);

        Play.Roll(gc.handscript1, 6);
        Play.Until(() => lastDaemon.activeSelf);
        Play.Roll(gc.handscript1, 3);
        Play.Until(() => gc.santaCutScene.activeSelf);
        Assert.Equal("DaemonDie", lastDaemon.GetComponent<Animator>().currentState);
        Assert.False(fire.fireEffects[0].isPlaying);
        Assert.Equal("BigNutCruckerGetDamage22", gc.bigNussKnackerAnim.currentState);
        Assert.False(gc.enabled);
    }

    [Fact]
    public void Shrooms_BringTheDiscoDogAtTheNextTurn_AndEndWithSoundFilterOffAndNormalDice()
    {
        GameController gc = Play.StartBoard(1, g =>
        {
            g.isOnShrooms = true;
            g.handscript1.isSchroomed = true;
            g.schroomFilter.GetComponent<UnityEngine.UI.Image>().enabled = true;
        });
        Play.Until(() => gc.discoDog.activeSelf);
        Assert.True(Play.Saw("[sound] GameController: PilzEnde"));
        Assert.False(gc.schroomFilter.GetComponent<UnityEngine.UI.Image>().enabled);
        Assert.False(gc.handscript1.isSchroomed);
        Assert.Same(gc.camController.targetPosSaves[14], gc.camController.targetRotation);
        Play.Until(() => gc.handscript1.isCounting);
        Assert.False(gc.discoDog.activeSelf);
        Assert.False(gc.isOnShrooms);
    }

    [Fact]
    public void SantaCutscene_TurnsTheCamera_TalksJumpsZooms_AndLoadsTheEndgame()
    {
        Play.Load("Game");
        GameController gc = Play.Find<GameController>();
        SantaClausScene santa = gc.santaCutScene.GetComponent<SantaClausScene>();
        gc.santaCutScene.SetActive(true);
        Play.Until(() => santa.textScript.isWriting);
        Assert.Same(santa.camController.targetPosSaves[12], santa.camController.targetRotation);
        Play.Until(() => santa.textScript.text.maxVisibleCharacters > 0);
        Assert.Equal("Weihnachtsmann", santa.textScript.nameText.text);
        Assert.Equal("SantaTalk", santa.textScript.santaAnim.currentState);

        Play.Until(() =>
        {
            Engine.Press(KeyCode.Q);
            return !santa.textScript.isWriting;
        });
        Assert.Equal("santaGetJumpedOn", santa.GetComponent<Animator>().currentState);
        Play.Until(() => santa.blackScreenFade.activeSelf);
        Assert.Same(santa.camController.targetPosSaves[13], santa.camController.targetRotation);
        Engine.Run(0.5f);
        Assert.InRange(santa.camController.GetComponent<Camera>().fieldOfView, 5.1f, 59.9f);
        Play.Until(() => Play.Saw("[scene] Endgame"), 2);
    }
}
