/*
 * Runs a turn-based board game in Unity. Each entry of karten is a board, and the children of its
 * "Felder" object are the fields the player hops along. StartGame builds the first board and
 * starts GameCoroutine, which plays one turn and then starts itself again. In a turn the player
 * stops one or two animated dice, and playerMove hops the figure field by field and applies the
 * Trap, DoubleRoll and Half tags. Once enough turns have passed, the nutcracker rolls through
 * CountNussKnacker and walks forward in MoveNutcracker. Reaching the last field runs a clock
 * sequence and switches to the next board; on every third completion the clock shoots the big
 * nutcracker, the second shot ends the loop with a cutscene, and the nutcracker landing on the
 * player's field starts JumpscareCor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// PopUpFieldsSequentially activates it again before it pops any field.
    /// </summary>
    public GameObject kartenParent; //; das ist das Objekt das alle Karten Enthält
    //wenn dieses am Anfang gelöscht wird kann er uns die Bretter nicht mehr auspählen
    public GameObject[] karten; // Array für alle Karten

    /// <summary>
    /// Both pop-up branches of the parameterless PopUpFieldsSequentially wait this long after each
    /// field; popUpFields passes 0 for the end-board window instead.
    /// </summary>
    public float delayBetweenPopUps = 0.5f; // Verzögerung zwischen Pop-Ups der Felder
    /// <summary>
    /// GameCoroutine sets it false before a roll and waits for it before starting the next turn; in
    /// this class, playerMove, the trap release and resetMap set it true.
    /// </summary>
    public bool isZugDone = true; // wird in Spielfelder auf True gesetzt wenn eine Zug zu Ende ist

    public AudioClip[] sounds; // Array für die Sounds

    public CamController camController;

    public TMP_Text text; // Text-Objekt

    /// <summary>
    /// Set by a DoubleRoll field or nextZugDoubleWuerfel, and cleared in GameCoroutine once the
    /// second die's number has been added to the move.
    /// </summary>
    public bool doubleWuerfelNextZug; // Double Würfel

    public Transform[] spielFelder; // Array für die Spielfelder

    /// <summary>
    /// Selects the one visible board; the last index is the end board, where fields pop up in a
    /// window, fields behind the nutcracker are disabled and the nutcracker rolls with demon
    /// animations.
    /// </summary>
    public int aktuelleKarteIndex; // Index der aktuellen Karte

    public Transform Player; // Player Obj

    // Player
    public Transform nutcracker;
    public Animator nutcrackerAnim;
    private bool publicnutcrackerIsLeftFoot;
    public float playerJumpHeight;
    /// <summary>
    /// Index into spielFelder; InitializeKarte and resetMap set it to 0, and playerMove stops a
    /// move at maxFelder - 1.
    /// </summary>
    public int PlayerPos = 0; // Player Spielfeldpos
    /// <summary>
    /// Counts only turns in which the player actually moved; resetMap sets it to 0.
    /// </summary>
    public int Zug; // Player Spielzüge

    // Map
    public int maxFelder; // Maximale Anzahl an Feldern für die aktuelle Karte


    // Materials
    public Material visitedMaterial;
    public Material notVisitedMaterial;


    // Traps

    public GameObject trap1;
    public GameObject  deathByTrapsJumpscare;

    // Würfelscripts der beiden Hände
    public HandScript handscript1;
    public HandScript handscript2;

    // Zeit bis Bim bim wenn auf neue Karte gewechselt wird / vor der letzten wird nochmal geschlafen

    public float w8TimeAfterMapSwitch;

    /// <summary>
    /// Instantiated at the field the player lands on when it is tagged DoubleRoll.
    /// </summary>
    public GameObject doubleRollEffect;
    /// <summary>
    /// Instantiated at a field tagged Half; the smaller die itself is chosen at the start of the
    /// next turn.
    /// </summary>
    public GameObject halfRollEffect;

    /// <summary>
    /// Index into spielFelder like PlayerPos; it stays 0 until the nutcracker is active and walks.
    /// </summary>
    private int nutcrackerPos;
    /// <summary>
    /// Flipped on every walking step so the WalkLeft and WalkRight animations alternate.
    /// </summary>
    private bool nutcrackerIsLeftFoot;
    /// <summary>
    /// Activation threshold compared with playerTurnsSinceStart + 1: with 3 and a counter starting
    /// at 0, the nutcracker becomes active in the player's second turn on a board.
    /// </summary>
    public int nutcrackerMoveInterval = 3;
    public int nutcrackerMovePoints = 6;

    /// <summary>
    /// Cleared by InitializeKarte and resetMap; while false, GameCoroutine skips the nutcracker's
    /// roll and walk.
    /// </summary>
    public bool isNutcrackerActive;

    /// <summary>
    /// Turn counter for activation; it counts trapped turns as well as moving ones.
    /// </summary>
    private int playerTurnsSinceStart;
    private int playerTurnsOverall;

    // Animator zum Umschauen
    public Animator clockAnim;

    /// <summary>
    /// GameCoroutine sets movesPer3Matches on it every turn, polls isCounting to know when a
    /// nutcracker roll has finished, and reads the steps from getCurrentZug.
    /// </summary>
    public NussknackerCountingScript nussknackerCountingScript;
    public Animator bigNussKnackerAnim;
    public Animator baumAnim;
    public Material normalWuerfel;
    public Material doubleWuerfel;
    public Material halfWuerfel;

    public GameObject [] jumpscares;

    public float baseCountSpeed = 4f; // Basisgeschwindigkeit des Würfels
    //bestimmt wie schnell der Würfel würfelt


    public GameObject clockShooter;

    public GameObject shootWhiteScreen;

    /// <summary>
    /// Raised by one with each clock shot; it selects the idle, damage and roll animations, and a
    /// shot at state 1 ends the game.
    /// </summary>
    public int nutCrackerHurtState = 0;
    //0 = nicht geschossen
    //1 = geschossen

    // 0-1
    public int currentEventKartenCount = 0;
    
    public SpielKartenScript[] spielKartenScripts;

    /// <summary>
    /// Passed to jumpscareSetter so the jumpscare matches the number of shots so far.
    /// </summary>
    public int nutCrackerMode;// 0 - 5

    /// <summary>
    /// While true, the next turn skips the roll and the move; GameCoroutine releases it at the end
    /// of that turn.
    /// </summary>
    public bool isPlayerTrapped = false;
    /// <summary>
    /// One shared big trap, frozen on the first frame of SpikesPullOut while the player is caught
    /// and played on release.
    /// </summary>
    public GameObject bigTrapInst;

    public jumpscareSetter jumpscareSetter;

    public GameObject [] daemonen;
    /// <summary>
    /// Next demon to show on the end board; JumpscareCor sets it back to 0 and hides all demons.
    /// </summary>
    public int daemonenIndex = 0;
    public GameObject santaCutScene;

    //states: 0, 1, 2 -> je höher, desto vollendeter das Kunstwerk Also desto mehr kann es den KNacker verletzen
    public int currenClockState = 0;

    /// <summary>
    /// When set, the next turn shows the disco dog before rolling and then clears it.
    /// </summary>
    public bool isOnShrooms;
    public SchroomFilter schroomFilter;

    public GameObject discoDog;

    public AudioClip shroomEndSound;

    /// <summary>
    /// Shared by both the end-board and the normal nutcracker rolls, so the animation sequence
    /// continues across boards.
    /// </summary>
    public int lastAnimation = 0;
    //0 standart
    //1 beschwörung
    //2 deer


    public IEnumerator setSchroomOn()
    {
        // Camera mode 14 with the disco dog for 1.54 s, then mode 0 and hiding the dog 0.1 s
        // later; GameCoroutine waits for the whole sequence before the roll.
        camController.setMode(14);
        discoDog.SetActive(true);
        yield return new WaitForSeconds(1.54f);
        camController.setMode(0);
        yield return new WaitForSeconds(0.1f);
        discoDog.SetActive(false);

    }

    /// <summary>
    /// Plays the end sound, turns the screen filter off and clears the flag on both hands.
    /// </summary>
    public void setSchroomOff()
    {
        // Only ends a shroom effect that is on, so the end sound is not heard on every turn.
        if (!handscript1.isSchroomed && !handscript2.isSchroomed) return;
        this.GetComponent<AudioSource>().PlayOneShot(shroomEndSound);
        schroomFilter.setSchroomOff();
        handscript1.isSchroomed = false;
        handscript2.isSchroomed = false;

    }

    /// <summary>
    /// Called at the start of every turn, so both hands always count at the current board's speed.
    /// </summary>
    private void setWuerfelCountSpeed()
    {
        // The die counts faster on later boards: with baseCountSpeed 4, board 0 counts at 4 and
        // board 5 at about 7.3.
        float CountSpeed = baseCountSpeed * (1 + aktuelleKarteIndex/6f);
        handscript1.countSpeed = CountSpeed;
        handscript2.countSpeed = CountSpeed;

    }



    /// <summary>
    /// The last entry of karten counts as the end board.
    /// </summary>
    private bool istKarteEndKarte()
    {
        return aktuelleKarteIndex == karten.Length - 1;
    }

    /// <summary>
    /// Hidden until MoveNutcracker shows it for its first walk.
    /// </summary>
    private void Awake()
    {
        nutcracker.gameObject.SetActive(false);
    }

    /// <summary>
    /// Only the end board is rebuilt, because fields there are disabled as the nutcracker walks
    /// over them.
    /// </summary>
    public void rebuildKarteIfNoetig()
    {
        if (istKarteEndKarte())
            InitializeKarte();


    }

    /// <summary>
    /// Freezes the tree until the first clock shot sets its speed to 1.
    /// </summary>
    private void Start()
    {

        baumAnim.speed = 0;

    }

    public void StartGame()
    {
        StartCoroutine(StartGameEnum());
        text.gameObject.SetActive(true);
    }

    /// <summary>
    /// The 4.5 s wait gives the fields time to pop up before the first roll.
    /// </summary>
    private IEnumerator StartGameEnum()
    {
        yield return new WaitForSeconds(0);
        InitializeKarte();
        yield return new WaitForSeconds(4.5f);
        StartCoroutine(GameCoroutine());
        Player.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows only the current board, rebuilds spielFelder from its "Felder" children, puts the
    /// player and the hidden nutcracker on field 0, and starts the pop-up. Turn counting and the
    /// nutcracker start over.
    /// </summary>
    private void InitializeKarte()
    {
        // Zeige die Aktuelle Karte und verstecke die anderen
        for (int i = 0; i < karten.Length; i++)
        {
            karten[i].SetActive(i == aktuelleKarteIndex);
        }

        if (karten[aktuelleKarteIndex].GetComponent<KarteScript>()!=null)
        karten[aktuelleKarteIndex].GetComponent<KarteScript>().resetSchrooms();

        Transform feldListe = karten[aktuelleKarteIndex].transform.Find("Felder");

        // Without fields the method returns here, leaving the player, the nutcracker and the
        // counters as they were.
        if (feldListe == null)
        {
            Debug.LogError("Das 'Felder'-Objekt wurde in der aktuellen Karte nicht gefunden.");
            return;
        }

        // Initialize MaxFelder and spielFelder array
        maxFelder = feldListe.childCount;
        // Rebuilt on every call, so field indices always refer to the current board.
        spielFelder = new Transform[maxFelder];

        // Find Felder in the current Karte
        for (int i = 0; i < maxFelder; i++)
        {
            spielFelder[i] = feldListe.GetChild(i);

            // Toggling each field off and on makes Unity run its disable and enable handling again
            // before the pop-up animation is frozen below.
            spielFelder[i].gameObject.SetActive(false);
            spielFelder[i].gameObject.SetActive(true);


            FeldScript feldScript = spielFelder[i].GetComponent<FeldScript>();
            


            // Frozen at speed 0 and marked not popped, so each field stays hidden until popUp is
            // called on it.
            feldScript.anim.speed = 0;
            feldScript.isPoppedUp = false;
        }

        // Reset Player
        PlayerPos = 0;
        Player.position = spielFelder[PlayerPos].position;

        Player.gameObject.SetActive(true);

        //reset Nutcracker
        nutcrackerPos = 0;
        nutcracker.position = spielFelder[nutcrackerPos].position;
        nutcracker.gameObject.SetActive(false);

        // Start Popping Up the Felder in the Board
        StartCoroutine(PopUpFieldsSequentially());
        playerTurnsSinceStart = 0;
        isNutcrackerActive = false;

        // Restart Coroutines

        StartCoroutine(fixBug());
    }

    /// <summary>
    /// Clears the activation counter again two seconds after a board is built, so a turn counted in
    /// that window does not bring the nutcracker earlier.
    /// </summary>
    private IEnumerator fixBug()
    {
        yield return new WaitForSeconds(2);
        playerTurnsSinceStart = 0;

    }

    /// <summary>
    /// Called by playerMove after every step on the end board to reveal the fields around the
    /// player without delay.
    /// </summary>
    public void popUpFields()
    {
        StartCoroutine(PopUpFieldsSequentially(0));
    }

    /// <summary>
    /// Same as the parameterless version, but the end-board window waits newDelay seconds per
    /// field; the full-board branch still waits delayBetweenPopUps.
    /// </summary>
    private IEnumerator PopUpFieldsSequentially(int newDelay)
    {
        kartenParent.SetActive(true);


        if (istKarteEndKarte())
        {
            // An inactive nutcracker counts as standing on field 0.
            int nutcrackerIndex = isNutcrackerActive ? nutcrackerPos : 0;


            // Window from six fields behind the nutcracker to six ahead of the player: with the
            // nutcracker at 10, the player at 14 and 20 fields, indices 4 to 20 are visited.
            int startIndex = Mathf.Max(0, nutcrackerIndex - 6);
            int endIndex = Mathf.Min(maxFelder, PlayerPos + 6);

            // Make fields between NutCrackerPos - 6 and PlayerPos + 6 appear
            for (int i = startIndex; i <= endIndex; i++)
            {
                // endIndex can equal maxFelder, one past the last field, because the loop bound is
                // inclusive.
                if (i < spielFelder.Length)
                {
                    FeldScript feldScript = spielFelder[i].GetComponent<FeldScript>();
                    // Fields already up are skipped, so calling this after each step only reveals
                    // the new edge of the window, but the delay still applies per index.
                    if (feldScript != null && !feldScript.isPoppedUp)
                    {
                        feldScript.popUp();
                    }
                    yield return new WaitForSeconds(newDelay);
                }
            }
        }
        else
        {
            for (int i = 0; i < spielFelder.Length; i++)
            {
                FeldScript feldScript = spielFelder[i].GetComponent<FeldScript>();
                if (feldScript != null)
                {
                    feldScript.popUp();
                }
                yield return new WaitForSeconds(delayBetweenPopUps);

            }
        }
    }

    private IEnumerator PopUpFieldsSequentially()
    {

        kartenParent.SetActive(true);


        if (istKarteEndKarte())
        {
            int nutcrackerIndex = isNutcrackerActive ? nutcrackerPos : 0;


            int startIndex = Mathf.Max(0, nutcrackerIndex - 6);
            int endIndex = Mathf.Min(maxFelder, PlayerPos + 6);

            // Make fields between NutCrackerPos - 6 and PlayerPos + 6 appear
            for (int i = startIndex; i <= endIndex; i++)
            {
                if (i < spielFelder.Length)
                {
                    FeldScript feldScript = spielFelder[i].GetComponent<FeldScript>();
                    if (feldScript != null && !feldScript.isPoppedUp)
                    {
                        feldScript.popUp();
                    }
                    yield return new WaitForSeconds(delayBetweenPopUps);
                }
            }
        }
        else
        {
            for (int i = 0; i < spielFelder.Length; i++)
            {
                FeldScript feldScript = spielFelder[i].GetComponent<FeldScript>();
                if (feldScript != null)
                {
                    feldScript.popUp();
                }
                yield return new WaitForSeconds(delayBetweenPopUps);

            }
        }
    }

    /// <summary>
    /// One full turn: dice roll, player move, possibly nutcracker roll and walk, wait for
    /// isZugDone, and then a fresh GameCoroutine for the next turn.
    /// </summary>
    private IEnumerator GameCoroutine()
    {
        if (istKarteEndKarte())
        {
            // The nutcracker counting gets 18 on the end board and 15 on the others.
            nussknackerCountingScript.movesPer3Matches = 18;
        }
        else
        {
            nussknackerCountingScript.movesPer3Matches = 15;
        }


        setWuerfelCountSpeed();

        // Used at the end to tell a trapped turn, in which the player did not move, from the turn
        // in which the trap was set.
        int oldPlayerPos = PlayerPos;
        // A trapped player neither rolls nor moves this turn.
        if (!isPlayerTrapped)
        {

            //schroomer off


            setSchroomOff();
            // The shroom effect is shown here only when isOnShrooms is set.
            if(isOnShrooms)
            {
                yield return setSchroomOn();
                isOnShrooms = false;
            }


            // Simuliere  Eventkarte

            if (aktuelleKarteIndex == 2)
            {
                if (currentEventKartenCount == 1)
                {
                    // Ziehe Karte
                    camController.setMode(0);
                    spielKartenScripts[1].ZieheKarte();
                    yield return new WaitForSeconds(1.3f);
                    // Waits 1.3 s for the card animation, then for any key before burning the
                    // card.
                    yield return new WaitUntil(() => Input.anyKey);

                    bigNussKnackerAnim.gameObject.SetActive(true);
                    // Verbrenne Karte 
                    spielKartenScripts[1].burnKarte();
                    yield return new WaitUntil(() => spielKartenScripts[1].isBurned); // Warten bis Karte verbrannt ist
                    currentEventKartenCount++;
                }
            }

            //jetzt wird gewürfelt

            //DoppelWurf vom Spielfeld
            if (spielFelder[PlayerPos].CompareTag("Half"))
            {
                handscript1.currentCountNumber = 3;
                handscript1.changeMat(halfWuerfel);
            }
            else
            {
                handscript1.currentCountNumber = 6;
                handscript1.changeMat(normalWuerfel);

            }

            // Schaltet Hand 1 an variiert Würfel abhängig vom Feld
            handscript1.gameObject.SetActive(true);
            handscript1.particle.Stop();
            handscript1.startCount();
            handscript1.isCounting = true;



            // Falls die Karte den Wurf triggert
            if (doubleWuerfelNextZug)
            {
                handscript2.gameObject.SetActive(true);
                handscript2.particle.Stop();
                handscript2.startCount();
                handscript2.isCounting = true;

                handscript1.changeMat(doubleWuerfel);
                handscript2.changeMat(doubleWuerfel);
            }
            else
            {
                handscript2.gameObject.SetActive(false);
            }


            // Zug noch nicht beendet
            isZugDone = false;

            // Warten bis mit Leertaste Würfel gestoppt wird
            yield return new WaitUntil(() => !handscript1.isCounting && (!doubleWuerfelNextZug || !handscript2.isCounting));


            // Würfelanimation wird gestartet
            yield return new WaitForSeconds(0.1f);
            handscript1.anim.Play("Player_Würfel_4");
            if (doubleWuerfelNextZug)
                handscript2.anim.Play("Player_Würfel_4");

            yield return new WaitForSeconds(0.5f);
    }
        

        // playerurn

        if (PlayerPos < maxFelder -1)
        {

 
                //   Falls kein Spier 
            if (!isPlayerTrapped)
            {
                // Array + berechnung von Gewürfelter Zug / falls Doppelter Zug
                int moveAmount = handscript1.currentNumber;
                if (doubleWuerfelNextZug)
                {
                    moveAmount += handscript2.currentNumber;
                    doubleWuerfelNextZug = false;
                }

                // Spieler Zieht
                yield return playerMove(moveAmount);
                Zug++;

                playerTurnsSinceStart++;
            }
            else
            {
                playerTurnsSinceStart++;
            }



            // Aktiviert NutCracker nach der eingestellten Anzehlder Züge 
            if (!isNutcrackerActive && playerTurnsSinceStart + 1 >= nutcrackerMoveInterval)
            {
                // Simuliere  Eventkarte

                if (currentEventKartenCount == 0)
                {
                    // Ziehe Karte
                    camController.setMode(0);
                    spielKartenScripts[0].ZieheKarte();
                    yield return new WaitForSeconds(1.3f);
                    yield return new WaitUntil(() => Input.anyKey);

                        bigNussKnackerAnim.gameObject.SetActive(true);
                    // Verbrenne Karte 
                    spielKartenScripts[0].burnKarte();
                    yield return new WaitUntil(() => spielKartenScripts[0].isBurned); // Warten bis Karte verbrannt ist
                    currentEventKartenCount++;

                }
                isNutcrackerActive = true;
            }

            // NutCrackerzieht falls active



            if (isNutcrackerActive)
            {

                // The roll animation runs first; the steps are read only after the counting script
                // has finished.
                yield return CountNussKnacker();
                yield return new WaitUntil(() => !nussknackerCountingScript.isCounting);


                //  Array + berechnung von Gewürfelter NussKnackerzug
                int moveAmount = nussknackerCountingScript.getCurrentZug();
                yield return MoveNutcracker(moveAmount);

            }
        }
        yield return new WaitForSeconds(1f);


        // wartet bis der Zug Fertig ist

        yield return new WaitUntil(() => isZugDone);

        if(w8TimeAfterMapSwitch != 0)
        {
            yield return new WaitForSeconds(w8TimeAfterMapSwitch);
            w8TimeAfterMapSwitch = 0;
        }

        // falls Spieler gefangen und sich nicht bewegt wird jetzt ein neuer kreiiert, bzw trigger neu gezogen

        if (isPlayerTrapped && oldPlayerPos == PlayerPos)
        {
            camController.setMode(0);
            isZugDone = true;
            isPlayerTrapped = false;
            bigTrapInst.GetComponent<Animator>().speed = 1;
            yield return new WaitForSeconds(2);
        }

        // Starts the next turn as a new coroutine, so this one ends right after.
        StartCoroutine(GameCoroutine());
    }

    /// <summary>
    /// Plays the nutcracker's roll animation, picked by board type, hurt state and lastAnimation,
    /// then waits 1 s and returns it to the matching idle pose.
    /// </summary>
    private IEnumerator CountNussKnacker()
    {

        if (istKarteEndKarte())
        {
            // On the end board, a nutcracker still on field 0 always does the summoning roll.
            if (nutcrackerPos == 0)
            {
                bigNussKnackerAnim.GetComponent<NussknackerCountingScript>().beschwoerungsRoll();
                yield return new WaitUntil(() => nussknackerCountingScript.isCounting);
                yield return new WaitUntil(() => !nussknackerCountingScript.isCounting);
                camController.setMode(0);
            }
            else
            {
                // Each summoning shows the next demon, up to the last entry of daemonen.
                if (daemonen.Length > daemonenIndex)
                {
                    daemonen[daemonenIndex].SetActive(true);
                }

                // The sequence cycles summoning, deer, walnut. Starting at index 0, the first roll
                // shows demon 0 and raises the index to 1, and demon 1 is then shown from the
                // following turn.
                switch (lastAnimation) 
                {
                    case 0:
                        {
                            daemonenIndex++;
                            bigNussKnackerAnim.GetComponent<NussknackerCountingScript>().beschwoerungsRoll();
                            lastAnimation = 1;
                            yield return new WaitUntil(() => nussknackerCountingScript.isCounting);
                            yield return new WaitUntil(() => !nussknackerCountingScript.isCounting);

                            camController.setMode(0);
                        }
                        break;

                    case 1:
                    default:
                        {
                            bigNussKnackerAnim.GetComponent<NussknackerCountingScript>().deerRoll();
                            lastAnimation = 2;

                            yield return new WaitForSeconds(2);

                            yield return new WaitUntil(() => nussknackerCountingScript.isCounting);
                            yield return new WaitUntil(() => !nussknackerCountingScript.isCounting);


                        }
                        break;

                    case 2:
                        {
                            bigNussKnackerAnim.GetComponent<NussknackerCountingScript>().walnutRoll();
                            lastAnimation = 0;

                            yield return new WaitForSeconds(2);

                            yield return new WaitUntil(() => nussknackerCountingScript.isCounting);
                            yield return new WaitUntil(() => !nussknackerCountingScript.isCounting);

                        }
                        break;
                }
            }

        }
        else
        {
            if (nutCrackerHurtState == 0)
            {
                // While unhurt, the nutcracker alternates between two animations: lastAnimation 0
                // plays Anim2 and sets it to 1, and any other value plays Anim1 and sets it to 0.
                switch (lastAnimation)
                {
                    default:
                        {
                            bigNussKnackerAnim.CrossFade("BigNutCrackerAnim1", 0.3f);
                            lastAnimation = 0;
                            camController.setMode(0);

                            yield return new WaitForSeconds(2);
                            camController.setMode(7);

                            yield return new WaitUntil(() => nussknackerCountingScript.isCounting);
                            yield return new WaitUntil(() => !nussknackerCountingScript.isCounting);
                        }
                        break;

                    // This case does not wait for the counting itself; GameCoroutine waits for
                    // isCounting to clear afterwards.
                    case 0:
                        {
                            bigNussKnackerAnim.CrossFade("BigNutCrackerAnim2", 0.3f);
                            lastAnimation = 1;

                            camController.setMode(0);
                            yield return new WaitForSeconds(0.2f);
                            camController.setMode(8);
                            yield return new WaitForSeconds(2);





                        }
                        break;
                }

            }
            else if (nutCrackerHurtState == 1)
            {
                // Once hurt, the cycle is Anim2, then the deer roll, then the walnut roll.
                switch (lastAnimation)
                {
                    case 0:
                        {
                            bigNussKnackerAnim.CrossFade("BigNutCrackerAnim2", 0.3f);
                            lastAnimation = 1;

                            camController.setMode(0);
                            yield return new WaitForSeconds(0.2f);
                            camController.setMode(8);
                            yield return new WaitForSeconds(2);
                        }
                        break;

                    case 1:
                    default:
                        {
                            bigNussKnackerAnim.GetComponent<NussknackerCountingScript>().deerRoll();
                            lastAnimation = 2;

                            yield return new WaitForSeconds(2);

                            yield return new WaitUntil(() => nussknackerCountingScript.isCounting);
                            yield return new WaitUntil(() => !nussknackerCountingScript.isCounting);


                        }
                        break;

                    case 2:
                        {
                            bigNussKnackerAnim.GetComponent<NussknackerCountingScript>().walnutRoll();
                            lastAnimation = 0;

                            yield return new WaitForSeconds(2);

                            yield return new WaitUntil(() => nussknackerCountingScript.isCounting);
                            yield return new WaitUntil(() => !nussknackerCountingScript.isCounting);

                        }
                        break;
                }
            }


        }

        // Waits 1 s after the roll before resetting the camera and returning to the idle pose for
        // the current hurt state.
        yield return new WaitForSeconds(1);

        camController.setMode(0);
        if(nutCrackerHurtState == 0)
        {
            bigNussKnackerAnim.CrossFade("BigNutCrackerIdle1", 0.3f);
        }
        else
        {
            bigNussKnackerAnim.CrossFade("BigNutCrackerIdle2", 0.3f);
        }
    }

    /// <summary>
    /// Makes the next turn roll two dice.
    /// </summary>
    public void nextZugDoubleWuerfel()
    {
        doubleWuerfelNextZug = true;
    }

    /// <summary>
    /// Moves the player movePoints fields one hop at a time, marking fields as visited. It ends the
    /// move early at the last field or on the nutcracker's field, then applies the tag of the field
    /// reached. GameCoroutine only calls it while the player is not on the last field.
    /// </summary>
    public IEnumerator playerMove(int movePoints)
    {



        Player.gameObject.SetActive(true);

        // Moves of three or more fields use the follow camera, mode 6.
        if (movePoints > 2)
        {
            camController.setMode(6);
        }


        for (int i = 0; i < movePoints; i++)
        {
            PlayerPos++;
            playerTurnsOverall++;

            // On the end board each step widens the visible window of fields.
            if (istKarteEndKarte())
                popUpFields();

            // The field just left is marked as visited as well as the field reached below.
            MeshRenderer mesh = spielFelder[PlayerPos -1].GetComponent<MeshRenderer>();
            if (mesh != null)
            {
                FeldScript feldScript = mesh.GetComponent<FeldScript>();

                feldScript.changeMat(visitedMaterial);

            }

            
            
            Vector3 startPosition = Player.position;
            float jumpDuration = 0.5f;
            float elapsedTime = 0;

            Vector3 targetPosition = spielFelder[PlayerPos].position;
            // The control point of a quadratic Bezier arc sits playerJumpHeight above the
            // midpoint, so the hop peaks at half that height when t is 0.5.
            Vector3 midPosition = (startPosition + targetPosition) / 2 + Vector3.up * playerJumpHeight;

            while (elapsedTime < jumpDuration)
            {
                elapsedTime += Time.deltaTime;
                float t = elapsedTime / jumpDuration;
                // The last frame can push t past 1, which is why the position is set exactly to
                // the target after the loop.
                Player.position = Vector3.Lerp(Vector3.Lerp(startPosition, midPosition, t), Vector3.Lerp(midPosition, targetPosition, t), t);
                yield return null;
            }

            Player.position = targetPosition;



            mesh = spielFelder[PlayerPos].GetComponent<MeshRenderer>();
            if (mesh != null)
            {
                FeldScript feldScript = mesh.GetComponent<FeldScript>();

                feldScript.changeMat(visitedMaterial);

            }

            

            this.GetComponent<AudioSource>().PlayOneShot(sounds[0]);




            // This check runs after every hop, so a roll larger than the remaining fields stops on
            // the last field instead of indexing past spielFelder.
            if (PlayerPos >= maxFelder -1)
            {
                Debug.Log("Ende der Karte erreicht");
                // At clock state 2 the big nutcracker plays its damage animation before the clock
                // sequence.
                if (currenClockState == 2)
                {
                    if (nutCrackerHurtState == 0)
                    {
                        yield return new WaitForSeconds(0.1f);

                        bigNussKnackerAnim.CrossFade("BigNutCruckerGetDamage1", 0.2f);
                    }
                    else
                    {
                        yield return new WaitForSeconds(0.1f);
                        bigNussKnackerAnim.CrossFade("BigNutCruckerGetDamage21", 0.2f);
                    }
                }

                camController.setMode(5);
                yield return new WaitForSeconds(1);

                //Uhr sagt in welcher Stufe man ist
                if (currenClockState == 0)
                {
                    clockAnim.Play("Clock1");

                }
                else if (currenClockState == 1)
                {
                    clockAnim.Play("Clock2");
                }
                else if (currenClockState == 2)
                {
                    clockAnim.Play("Clock3");
                }

                clockAnim.GetComponent<AudioSource>().Play();






                if (currenClockState == 2)
                {
                    if (nutCrackerHurtState == 0)
                    {
                        yield return new WaitForSeconds(2);



                        // First shot: the clock shooter fires, the board, player and nutcracker
                        // are hidden, a 0.1 s white flash plays, and the tree walks away.
                        camController.setMode(9);
                        clockShooter.SetActive(true);

                        yield return new WaitForSeconds(2f);
                        Player.gameObject.SetActive(false);
                        nutcracker.gameObject.SetActive(false);


                        karten[aktuelleKarteIndex].SetActive(false);

                        bigNussKnackerAnim.Play("BigNutCruckerGetDamage12");

                        shootWhiteScreen.GetComponent<Image>().enabled = true;
                        shootWhiteScreen.GetComponent<AudioSource>().Play();
                        camController.setMode(0);

                        yield return new WaitForSeconds(0.1f);

                        shootWhiteScreen.GetComponent<Image>().enabled = false;


                        yield return new WaitForSeconds(2.5f);
                        baumAnim.speed = 1;
                        baumAnim.Play("TreeWalkAway");
                        clockShooter.SetActive(false);
                    }
                    else
                    {
                        // Second shot: all demons die, the fire disappears, and after the flash
                        // the Santa cutscene starts.
                        foreach (GameObject gameObject in daemonen)
                        {
                            gameObject.GetComponent<DaemonScript>().deamonDie();
                        }

                        yield return new WaitForSeconds(2);

                        camController.setMode(9);
                        clockShooter.SetActive(true);

                        Player.gameObject.SetActive(false);
                        nutcracker.gameObject.SetActive(false);
                        yield return new WaitForSeconds(2f);
                        nussknackerCountingScript.letFireDissappear();

                        karten[aktuelleKarteIndex].SetActive(false);

                        bigNussKnackerAnim.Play("BigNutCruckerGetDamage22");

                        shootWhiteScreen.GetComponent<Image>().enabled = true;
                        shootWhiteScreen.GetComponent<AudioSource>().Play();
                        camController.setMode(0);

                        yield return new WaitForSeconds(0.1f);

                        shootWhiteScreen.GetComponent<Image>().enabled = false;


                        yield return new WaitForSeconds(2.5f);
                        baumAnim.speed = 1;
                        clockShooter.SetActive(false);
                        santaCutScene.SetActive(true);

                        // Stops every coroutine on this behaviour and disables it, so the turn
                        // loop ends here for good.
                        StopAllCoroutines();
                        this.enabled = false;
                        yield break;

                    }
                    // Only the first shot reaches here and raises the mode and hurt state.
                    nutCrackerMode++;
                    nutCrackerHurtState++;
                    nutcracker.gameObject.SetActive(false);

                    Debug.Log("139");
                }
                else
                {
                    yield return new WaitForSeconds(2);
                    camController.setMode(0);
                }

                // Goes to the next board and sets isZugDone so GameCoroutine can go on after the
                // extra wait.
                WechselZuKarte(aktuelleKarteIndex + 1);

                w8TimeAfterMapSwitch = 3;


                isZugDone = true;




                // Wraps 2 back to 0, so the shot comes again every third board.
                if (currenClockState == 2) { currenClockState = 0; } else { currenClockState++; }

                yield break;
            }

            // Landing on the nutcracker's field ends the move here, and the field tags are not
            // applied.
            if (PlayerPos == nutcrackerPos)
            {
                Debug.Log("SPIEL VERLOREN");
                camController.setMode(0);
                yield break;
            }
        }

        camController.setMode(0);
        // A Trap field catches a free player; a player who is already caught is released by it
        // instead.
        if (spielFelder[PlayerPos].CompareTag("Trap"))
        {

            if (!isPlayerTrapped)
            {
                isPlayerTrapped = true;
                camController.lookAtPlayer(3);
                // A small trap appears at the field, and one second later the shared big trap is
                // shown.
                GameObject trapInst = Instantiate(trap1, spielFelder[PlayerPos].position, Quaternion.identity);

                trapInst.SetActive(true);

                yield return new WaitForSeconds(1);

                yield return getDamage();

            bigTrapInst.SetActive(true);

            // Held on the first frame at speed 0 until the release sets the speed back to 1.
            bigTrapInst.GetComponent<Animator>().Play("SpikesPullOut",0,0);
                bigTrapInst.GetComponent<Animator>().speed = 0;

                //wartet 3 sekunden bis dag trap aufgeht 

                yield return new WaitForSeconds(3);

            }
            else
            {

                isPlayerTrapped = false;

                bigTrapInst.GetComponent<Animator>().speed = 1;


                //wartet 2 sekunden bis dag trap aufgeht 
                yield return new WaitForSeconds(2);
            }


        }

        

        if (spielFelder[PlayerPos].CompareTag("DoubleRoll"))
        {
            GameObject doubleRollEffectObj = Instantiate(doubleRollEffect, spielFelder[PlayerPos].position, Quaternion.identity);
            doubleRollEffectObj.SetActive(true);
            doubleWuerfelNextZug = true;
        }

        else if (spielFelder[PlayerPos].CompareTag("Half"))
        {
            GameObject halfRollEffectObj = Instantiate(halfRollEffect, spielFelder[PlayerPos].position, Quaternion.identity);
            halfRollEffectObj.SetActive(true);
        }
        // Ends the turn for GameCoroutine's wait.
        isZugDone = true;
    }

    public void Jumpscare()
    {
        StartCoroutine(JumpscareCor());
    }

    /// <summary>
    /// Clears the demons, the shroom state and the dice, moves the hidden nutcracker back to field
    /// 0, and shows the jumpscare chosen by nutCrackerMode.
    /// </summary>
    private IEnumerator JumpscareCor()
    {
        foreach (GameObject gameObject in daemonen)
        {
            gameObject.SetActive(false);
        }
        daemonenIndex = 0;
        //dich erwischt

        isOnShrooms = false;
        setSchroomOff();


        camController.setMode(0);
        yield return new WaitForSeconds(0.1f);


        bigNussKnackerAnim.CrossFade("BigNutCrackerJumpscareStart1", 0.1f);
        jumpscares[0].SetActive(true);

        this.jumpscareSetter.setJumpscare(nutCrackerMode);

        bigTrapInst.SetActive(false);
        handscript1.gameObject.SetActive(false);
        handscript2.gameObject.SetActive(false); 

        // Put back on field 0 here; resetMap does not move the nutcracker itself.
        nutcracker.position = spielFelder[0].position;

        nutcracker.gameObject.SetActive(false);


        Debug.Log("132");

        if (karten[aktuelleKarteIndex].GetComponent<KarteScript>() != null)
            karten[aktuelleKarteIndex].GetComponent<KarteScript>().resetSchrooms();

        // Deactivating the GameObject stops all coroutines running on it, including GameCoroutine
        // and this one, so the 4 s wait below never completes.
        this.gameObject.SetActive(false);

        yield return new WaitForSeconds(4);
        // Wartet ein wenig

    }

    /// <summary>
    /// Walks the nutcracker movePoints fields in 0.1 s glides with a 0.3 s pause after each, and
    /// starts the jumpscare as soon as it reaches the player's field.
    /// </summary>
    private IEnumerator MoveNutcracker(int movePoints)
    {


        nutcracker.gameObject.SetActive(true);


        camController.setMode(4);

        for (int i = 0; i < movePoints; i++)
        {

            // The final step switches to Idle; the steps before it alternate feet.
            if (i == movePoints -1)
            {
                nutcrackerAnim.CrossFade("Idle", 0.1f);
            }
            else
            {
                if (nutcrackerIsLeftFoot)
                {
                    nutcrackerAnim.CrossFade("WalkRight", 0.1f);

                }
                else
                {
                    nutcrackerAnim.CrossFade("WalkLeft", 0.1f);

                }
                nutcrackerIsLeftFoot = !nutcrackerIsLeftFoot;
            }

            nutcracker.GetComponent<AudioSource>().PlayOneShot(nutcracker.GetComponent<AudioSource>().clip);


            // On the end board the field the nutcracker leaves is disabled, so the path behind it
            // disappears.
            if (istKarteEndKarte())
                spielFelder[nutcrackerPos].GetComponent<FeldScript>().fieldDisable();


            nutcrackerPos++;

            // Past the last field the walk stops, leaving the nutcracker on the last field.
            if (nutcrackerPos >= maxFelder)
            {
                break;// end
            }

            Vector3 startPosition = nutcracker.position;
            Vector3 targetPosition = spielFelder[nutcrackerPos].position;

            nutcracker.LookAt(targetPosition);


            float travelDuration = 0.1f;
            float elapsedTime = 0;



            while (elapsedTime < travelDuration)
            {
                elapsedTime += Time.deltaTime;

                nutcracker.position = Vector3.Lerp(startPosition, targetPosition, elapsedTime / travelDuration);
                yield return null;
            }


            // Catching the player hands over to Jumpscare and skips the camera reset.
            if (nutcrackerPos == PlayerPos)
            {
                Jumpscare();
                yield break;
            }

            yield return new WaitForSeconds(0.3f);

        }

        // Fall kein Jumpscare muss der Zoom jetzt zurück auf idle gehen
        camController.setMode(0);
    }

    /// <summary>
    /// Changes the board index and rebuilds through InitializeKarte; the caller must keep the index
    /// within karten.
    /// </summary>
    private void WechselZuKarte(int neueKarteIndex)
    {
        aktuelleKarteIndex = neueKarteIndex;


        playerTurnsSinceStart = -1;


        InitializeKarte();
    }

    /// <summary>
    /// Yields one frame; playerMove waits on it between the small trap and the big one.
    /// </summary>
    public IEnumerator getDamage()
    {
        yield return null;
    }

    /// <summary>
    /// Puts the player back on field 0 of the current board, resets the nutcracker state, the
    /// counters and the field materials, and starts a new GameCoroutine. The board index and the
    /// clock and hurt states are kept.
    /// </summary>
    public void resetMap()
    {


        // Reset Player
        PlayerPos = 0;
        Player.position = spielFelder[PlayerPos].position;
        Player.gameObject.SetActive(true);



        camController.setMode(0);


        //reset Nutcracker

        if (isNutcrackerActive)
        {
            Debug.Log("134");
            isNutcrackerActive = false;
            nutcrackerPos = 0;
        }



        // Resette sonstige Sachen

        Zug = 0;
        // Starting from -1, an interval of 3 activates the nutcracker in the third turn instead of
        // the second.
        playerTurnsSinceStart = -1;
        playerTurnsOverall = 0;



        // Every field goes back to its unvisited material.
        for (int i = 0; i < maxFelder; i++)
        {
            MeshRenderer mesh = spielFelder[i].GetComponent<MeshRenderer>();
            if (mesh != null)
            {
                FeldScript feldScript = mesh.GetComponent<FeldScript>();

                feldScript.resetMat();

            }

        }
        // Toggling the board off and on makes its objects run their disable and enable handling
        // again.
        karten[aktuelleKarteIndex].SetActive(false);

        karten[aktuelleKarteIndex].SetActive(true);


        isZugDone = true;
        // A pending double roll does not carry over into the restarted game.
        doubleWuerfelNextZug = false;


        //Start Game


        StartCoroutine(GameCoroutine());

    }

    public void santaEndScene()
    {
        
    }
}
