// The board game scene: the elf's room, the six boards, the nutcrackers and the Santa cutscene.
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // One string a board, one character a field: '.' plain, 'T' Trap, 'D' DoubleRoll, 'H' Half.
    // The last board is the end board.
    public static readonly string[] Boards =
    {
        "..T.D..H....",
        "...H..T..D..",
        ".D...T..H...",
        "..H..D...T..",
        "....T..D..H.",
        ".....D....T....H......",
    };

    /// <summary>
    /// Builds every object of the scene registered as "Game" and wires each script's fields to
    /// objects made here. Objects passed active false start hidden, together with their children.
    /// The clips added with Clip carry the events that call into the scripts; a default state
    /// without a clip fires nothing.
    /// </summary>
    static void Game()
    {
        // Kamera mit gespeicherten Posen
        GameObject kamera = Obj("Hauptkamera");
        // The Camera goes on first so that GetComponent<Camera> below finds it for
        // LockMouse.playCam.
        kamera.AddComponent<Camera>();
        CamController cam = kamera.AddComponent<CamController>();
        GameObject posen = Obj("KameraPosen");
        cam.targetPosSaves = new Transform[16];
        for (int i = 0; i < 16; i++)
        {
            cam.targetPosSaves[i] = Obj("Pose" + i, posen.transform).transform;
            // Pose i sits at x = i - 8, so the 16 poses run one unit apart from (-8, 6, -10) for
            // pose 0 to (7, 6, -10) for pose 15, all under KameraPosen.
            cam.targetPosSaves[i].position = new Vector3(i - 8, 6, -10);
        }
        cam.targetRotSaves = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            cam.targetRotSaves[i] = Obj("Blick" + i, posen.transform).transform;
            // Four saved turns, each 10 degrees about x with a yaw of i * 45: 0, 45, 90 and 135
            // degrees.
            cam.targetRotSaves[i].rotation = Quaternion.Euler(new Vector3(10, i * 45, 0));
        }
        LockMouse lockMouse = kamera.AddComponent<LockMouse>();
        lockMouse.playCam = kamera.GetComponent<Camera>();
        lockMouse.pixelatedRenderTexture = new RenderTexture { name = "PixelTextur" };
        // The image object starts hidden; the render texture is a placeholder with only a name.
        lockMouse.renderTextureImageObject = Obj("PixelBild", null, false);
        lockMouse.renderTextureImageObject.AddComponent<Image>();

        GameObject player = Obj("Spieler", null, false);
        // The camera and the GameController (gc.Player below) share this one hidden transform.
        cam.player = player.transform;

        GameObject radio = Obj("Radio");
        Anim(radio);
        Audio(radio, "Weihnachtslied", true);
        RadioScript radioScript = radio.AddComponent<RadioScript>();
        radioScript.setRadioOnAtStart = true;

        // Der Wichtel und sein Dialog
        GameObject wichtel2 = Obj("Wichtel", null, false);
        // The Santa figure is made here at the root because the dialogue box needs its animator;
        // further down it is moved under the Santa object.
        Animator santaFigur = Anim(Obj("SantaFigur"));
        // The mouth hangs under the hidden standing elf, and the same TextScript later goes to the
        // Santa scene, so both dialogues share one box.
        TextScript textScript = TextBox(Anim(Obj("WichtelMund", wichtel2.transform)), santaFigur);

        GameObject wichtel1 = Obj("WichtelSitzend");
        wichtel1.AddComponent<WichtelAnimController>().newWichtel = wichtel2;
        // The sitting elf starts active; two seconds into its three-second clip the switchWichtel
        // event goes to the scripts on this object, which include the WichtelAnimController
        // holding the hidden standing elf.
        Clip(Anim(wichtel1, "WichtelSitzt"), "WichtelSitzt", 3, Ev(2, "switchWichtel"));

        // StandUpWichtel1 is the default state, so it starts as soon as the standing elf becomes
        // active.
        Animator wichtelAnim = Anim(wichtel2, "StandUpWichtel1");
        // The talk events carry 0, 1 and 2 as their int argument; a receiver with one int
        // parameter gets that number.
        Clip(wichtelAnim, "StandUpWichtel1", 2, Ev(1, "talk", 0));
        Clip(wichtelAnim, "StandUpWichtel3", 2, Ev(1.5f, "talk", 1));
        Clip(wichtelAnim, "StandUpWichtel5", 2, Ev(1.5f, "talk", 2));
        Clip(wichtelAnim, "StandUpWichtel7", 3, Ev(1, "replacePresent"), Ev(2, "die"));
        wichtel2.AddComponent<TurnOffRadioOnStart>().radioScript = radioScript;
        WichtelTalkScript talk = wichtel2.AddComponent<WichtelTalkScript>();
        talk.textScript = textScript;
        talk.anim = wichtelAnim;
        talk.camController = cam;
        talk.radioScript = radioScript;
        talk.waitTime = new[] { 1, 1, 1 };
        // Every line here starts with '1', which TextBox maps to the name Wichtel and the colour
        // (0.2, 0.8, 0.2).
        talk.Text1 = new[] { "1Da bist du ja endlich!", "1Ich habe ein Spiel für dich. Ein ganz besonderes." };
        talk.Text2 = new[] { "1Du würfelst und ziehst. Aber der Nussknacker spielt mit." };
        talk.Text3 = new[] { "1Hier, dein Geschenk. Öffne es, dann beginnt das Spiel." };
        // The present on the table starts hidden; the same object becomes the PressToOpenPresent's
        // present below.
        talk.presentOnTable = Obj("GeschenkAufTisch", null, false);

        GameObject controllerObj = Obj("GameController");
        Audio(controllerObj, null);
        GameController gc = controllerObj.AddComponent<GameController>();
        talk.gameController = gc;

        GameObject hinweis = Obj("GeschenkHinweis", null, false);
        Anim(hinweis);
        Audio(hinweis, "GeschenkAuf");
        hinweis.AddComponent<TextMeshProUGUI>().text = "E: Geschenk öffnen";
        PressToOpenPresent present = hinweis.AddComponent<PressToOpenPresent>();
        present.gameController = gc;
        present.present = talk.presentOnTable;
        present.particleSystem = Particles("GeschenkPartikel", hinweis.transform);
        talk.pressQToOpenPresent = hinweis;

        // Prefabs: kept under an inactive holder, copied by Instantiate
        GameObject prefabs = Obj("Prefabs", null, false);
        // The prefab children are themselves active; only the hidden holder keeps them out of the
        // active hierarchy.
        GameObject falle = Obj("Falle", prefabs.transform);
        // TrapSnap has no clip, so playing it only records the state name.
        Anim(falle, "TrapSnap");
        Audio(falle, "FalleZu", true);
        GameObject doppelwurf = Obj("DoppelwurfEffekt", prefabs.transform);
        Audio(doppelwurf, "Doppelwurf", true);
        GameObject halbwurf = Obj("HalbwurfEffekt", prefabs.transform);
        Audio(halbwurf, "Halbwurf", true);
        GameObject feuer = Obj("Feuer", prefabs.transform);
        // This one fire object is handed to every field below as its firePrefab.
        feuer.AddComponent<ParticleSystem>();

        // Die sechs Karten
        gc.kartenParent = Obj("Karten");
        // One slot per board string, six in all.
        gc.karten = new GameObject[Boards.Length];
        for (int k = 0; k < Boards.Length; k++)
        {
            GameObject karte = Obj("Karte" + k, gc.kartenParent.transform);
            GameObject pilz = Obj("Pilz" + k, karte.transform);
            // Each board has a single mushroom, so resetSchrooms on a board reactivates just that
            // one.
            karte.AddComponent<KarteScript>().schrooms = new[] { pilz };
            GameObject felder = Obj("Felder", karte.transform);
            for (int f = 0; f < Boards[k].Length; f++)
            {
                GameObject feld = Obj("Feld" + f, felder.transform);
                // Field f is placed at x = 2f on every board alike, so board 0 spans x 0 to 22 and
                // the 22-field last board reaches x 42; the boards lie along the same line.
                feld.transform.position = new Vector3(f * 2, 0, 0);
                // Example: board 0, "..T.D..H....", tags Feld2 Trap, Feld4 DoubleRoll and Feld7
                // Half; every other field, and any character other than T, D or H, gets Untagged.
                feld.tag = Boards[k][f] == 'T' ? "Trap" : Boards[k][f] == 'D' ? "DoubleRoll" : Boards[k][f] == 'H' ? "Half" : "Untagged";
                FeldScript feldScript = feld.AddComponent<FeldScript>();
                feldScript.meshRenderer = feld.AddComponent<MeshRenderer>();
                // A new Material per field, so no two fields share one material object.
                feldScript.meshRenderer.material = new Material { name = "Feld" };
                feldScript.anim = Anim(feld);
                Audio(feld, "FeldPlopp");
                feldScript.firePrefab = feuer;
            }
            gc.karten[k] = karte;
        }

        gc.delayBetweenPopUps = 0.3f;
        gc.sounds = new[] { Sound("Sprung") };
        gc.camController = cam;
        gc.text = Text("SpielText", "Q: Würfel stoppen   E: zweiter Würfel", null, false);
        gc.Player = player.transform;
        gc.playerJumpHeight = 1;
        gc.visitedMaterial = new Material { name = "Besucht" };
        gc.notVisitedMaterial = new Material { name = "NichtBesucht" };
        gc.trap1 = falle;
        gc.doubleRollEffect = doppelwurf;
        gc.halfRollEffect = halbwurf;
        gc.normalWuerfel = new Material { name = "NormalerWürfel" };
        gc.doubleWuerfel = new Material { name = "DoppelWürfel" };
        gc.halfWuerfel = new Material { name = "HalberWürfel" };

        GameObject nussknacker = Obj("Nussknacker");
        gc.nutcracker = nussknacker.transform;
        gc.nutcrackerAnim = Anim(nussknacker);
        Audio(nussknacker, "NussknackerSchritt");

        // The two hands differ only in name, the isSecondHand flag and the key named in their
        // hint.
        gc.handscript1 = Hand("Hand1", false);
        gc.handscript2 = Hand("Hand2", true);

        GameObject uhr = Obj("Uhr");
        gc.clockAnim = Anim(uhr);
        Audio(uhr, "Uhrschlag");
        gc.clockShooter = Obj("UhrSchütze", null, false);
        Anim(gc.clockShooter, "Zielen");
        // The white screen object is active, but its Image starts disabled, so it shows nothing
        // until the image is enabled.
        gc.shootWhiteScreen = Obj("Weißblende");
        gc.shootWhiteScreen.AddComponent<Image>().enabled = false;
        Audio(gc.shootWhiteScreen, "Schuss");
        // BaumSteht, like Zielen above, has no clip here, so playing it fires no events.
        gc.baumAnim = Anim(Obj("Weihnachtsbaum"), "BaumSteht");

        gc.nussknackerCountingScript = BigNutcracker(gc, cam, player.transform);
        // The animator is fetched back from the object BigNutcracker built, the one carrying the
        // counting script.
        gc.bigNussKnackerAnim = gc.nussknackerCountingScript.GetComponent<Animator>();

        // Both event cards share the target position (0, 4, -6).
        gc.spielKartenScripts = new[] { EventCard("Ereigniskarte1"), EventCard("Ereigniskarte2") };

        gc.bigTrapInst = Obj("GroßeFalle", null, false);
        Anim(gc.bigTrapInst);

        // Der Jumpscare: seine Animation lädt die Karte neu
        GameObject jumpscare = Obj("Jumpscare", null, false);
        // reloadMap sits exactly at the clip's end, 2.5 seconds: the animator clamps its time to
        // the length and fires events up to and including it, so the event fires on the frame the
        // clip finishes.
        Clip(Anim(jumpscare, "Jumpscare"), "Jumpscare", 2.5f, Ev(2.5f, "reloadMap"));
        JumpscareReloadScene reload = jumpscare.AddComponent<JumpscareReloadScene>();
        reload.gameController = gc;
        reload.w8TillReset = 3;
        reload.SceneToLoad = "Game";
        // The setter sits on the jumpscare object itself, and its variants are hidden children of
        // it.
        gc.jumpscareSetter = jumpscare.AddComponent<jumpscareSetter>();
        gc.jumpscareSetter.jumpscares = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject variante = Obj("JumpscareNussknacker" + (i + 1), jumpscare.transform, false);
            Anim(variante, "Jumpscare" + (i + 1));
            Audio(variante, "Schrei", true);
            // Index i holds JumpscareNussknacker(i + 1); setJumpscare(0) or (1) shows one and
            // hides the other, and any other mode hides both.
            gc.jumpscareSetter.jumpscares[i] = variante;
        }
        // gc.jumpscares holds only the parent object, not the variants.
        gc.jumpscares = new[] { jumpscare };

        gc.daemonen = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject daemon = Obj("Dämon" + (i + 1), null, false);
            Anim(daemon, "DaemonErscheinen");
            Audio(daemon, "Dämonenlachen", true);
            // deamonDie plays DaemonDie, a state with no clip here, so it records the name without
            // firing events.
            daemon.AddComponent<DaemonScript>();
            gc.daemonen[i] = daemon;
        }

        // Die Weihnachtsmann-Szene
        GameObject santa = Obj("Weihnachtsmann", null, false);
        // From here the figure hangs under the hidden Santa object, so it is active in the
        // hierarchy only while Santa is.
        santaFigur.transform.parent = santa.transform;
        Animator santaAnim = Anim(santa, "SantaKommt");
        // startCon fires one second into the two-second arrival clip, which is the default state
        // played when Santa is activated.
        Clip(santaAnim, "SantaKommt", 2, Ev(1, "startCon"));
        Clip(santaAnim, "santaGetJumpedOn", 2, Ev(1, "camTurnAround"));
        SantaClausScene santaScene = santa.AddComponent<SantaClausScene>();
        // The leading 2 picks the name Weihnachtsmann and the colour (0.9, 0.1, 0.1) from TextBox.
        santaScene.dialog = new[] { "2Ho ho ho! Du hast den Nussknacker besiegt.", "2Jetzt bist du mir etwas schuldig..." };
        santaScene.textScript = textScript;
        santaScene.camController = cam;
        santaScene.blackScreenFade = Obj("Schwarzblende", null, false);
        santaScene.sceneToLoad = "Endgame";
        gc.santaCutScene = santa;

        GameObject filter = Obj("PilzFilter");
        // The filter's Image starts disabled, the same state setSchroomOff puts it back into.
        filter.AddComponent<Image>().enabled = false;
        gc.schroomFilter = filter.AddComponent<SchroomFilter>();
        gc.discoDog = Obj("DiscoHund", null, false);
        Anim(gc.discoDog, "Tanzen");
        Audio(gc.discoDog, "Discomusik", true);
        gc.shroomEndSound = Sound("PilzEnde");

        // Dekoration
        Obj("SchwebenderStern").AddComponent<Levitation>();
        GameObject lichter = Obj("Lichterkette");
        Anim(lichter, "Blinken");
        RandomAnimSpeed randomSpeed = lichter.AddComponent<RandomAnimSpeed>();
        randomSpeed.min = 0.5f;
        randomSpeed.max = 1.5f;
        // The tree pops up with delay 1 and the isBaum flag, the snowman with delay 2 and without
        // it.
        PopUp("Tannenbaum", 1, true);
        PopUp("Schneemann", 2, false);
    }

    /// <summary>
    /// Builds one hidden hand; its hint, light object, particles, text and mesh renderer are all
    /// children, so they are active in the hierarchy only while the hand is.
    /// </summary>
    static HandScript Hand(string name, bool isSecondHand)
    {
        GameObject hand = Obj(name, null, false);
        HandScript h = hand.AddComponent<HandScript>();
        h.anim = Anim(hand);
        h.isSecondHand = isSecondHand;
        // ziffern is left as an empty array, not null.
        h.ziffern = new GameObject[0];
        // The hint names E for the second hand and Q for the first; its object, not the text
        // component, is stored.
        h.pressButtonToRoll = Text(name + "Hinweis", isSecondHand ? "E: Würfel 2 stoppen" : "Q: Würfel stoppen", hand.transform, false).gameObject;
        h.lightEffectOnCube = Obj(name + "Licht", hand.transform, false);
        Audio(h.lightEffectOnCube, "Lichtblitz");
        h.particle = Particles(name + "Partikel", hand.transform);
        h.text = Text(name + "Würfel", "", hand.transform);
        h.audioSource = Audio(hand, "Würfelklick");
        h.cubeMesh = Obj(name + "Würfelwürfel", hand.transform).AddComponent<MeshRenderer>();
        return h;
    }

    /// <summary>
    /// Builds the hidden big nutcracker and returns its counting script; the six clips' events
    /// reach only scripts on this object, since the animator searches its own components, not the
    /// eyes or drawer below.
    /// </summary>
    static NussknackerCountingScript BigNutcracker(GameController gc, CamController cam, Transform player)
    {
        GameObject big = Obj("GroßerNussknacker", null, false);
        Animator anim = Anim(big, "BigNutCrackerIdle1");
        // Clip 1 runs five seconds: drawerOpen1 at 1.5, drawerClose at 4.
        Clip(anim, "BigNutCrackerAnim1", 5, Ev(1.5f, "drawerOpen1"), Ev(4, "drawerClose"));
        Clip(anim, "BigNutCrackerAnim2", 3.5f, Ev(0.5f, "slotMachine"), Ev(2.5f, "StopCounting"));
        Clip(anim, "BigNutCrackerAnim3", 3.5f, Ev(0.3f, "eyesToDeer"), Ev(3, "deerReset"));
        // Clips 4 and 5 carry the same two events, summonFire at one second and setIsCountingFalse
        // at three.
        Clip(anim, "BigNutCrackerAnim4", 3.5f, Ev(1, "summonFire"), Ev(3, "setIsCountingFalse"));
        Clip(anim, "BigNutCrackerAnim5", 3.5f, Ev(1, "summonFire"), Ev(3, "setIsCountingFalse"));
        Clip(anim, "BigNutCrackerAnim6", 3.5f, Ev(3, "walnutRollReset"));
        NussknackerCountingScript n = big.AddComponent<NussknackerCountingScript>();
        n.gameController = gc;
        n.camController = cam;
        n.countSpeed = 0.2f;
        GameObject auge1 = Obj("AugeLinks", big.transform);
        // Both eyes aim their NutcrackerAugeScript at the same player transform and carry their
        // own text.
        auge1.AddComponent<NutcrackerAugeScript>().playerTransform = player;
        n.textEye1 = auge1.AddComponent<TextMeshProUGUI>();
        GameObject auge2 = Obj("AugeRechts", big.transform);
        auge2.AddComponent<NutcrackerAugeScript>().playerTransform = player;
        n.textEye2 = auge2.AddComponent<TextMeshProUGUI>();
        GameObject schublade = Obj("Schublade", big.transform);
        n.drawerAnim = Anim(schublade, "SchubladeAuf");
        // SetAnimSpeed0Start sets the drawer animator's speed to 0 at Start, so SchubladeAuf holds
        // still until drawerOpen sets it back to 1.
        n.drawer = schublade.AddComponent<SetAnimSpeed0Start>();
        n.text11 = Text("Schubladenzahl1", "", schublade.transform);
        n.text12 = Text("Schubladenzahl2", "", schublade.transform);
        n.deer_text = Text("Hirschzahl", "", big.transform);
        n.walnut_text_1 = Text("Walnusszahl1", "", big.transform);
        n.walnut_text_2 = Text("Walnusszahl2", "", big.transform);
        n.beschwoerungstext1 = Text("Beschwörungszahl1", "", big.transform);
        n.beschwoerungstext2 = Text("Beschwörungszahl2", "", big.transform);
        n.light2 = Obj("Feuerlicht", big.transform).AddComponent<Light>();
        n.light2.enabled = false;
        n.particleSystems = new List<ParticleSystem> { Particles("Funken", big.transform) };
        // The fire is made at the root, not under the big nutcracker, so it stays active while the
        // nutcracker is hidden.
        GameObject fire = Obj("FeuerHinterHaus");
        fire.AddComponent<FireAtHomeScript>().fireEffects = new[] { Particles("Flammen", fire.transform), Particles("Rauch", fire.transform) };
        n.fireBackground = fire;
        return n;
    }

    static SpielKartenScript EventCard(string name)
    {
        GameObject karte = Obj(name);
        Anim(karte);
        Audio(karte, "KarteZiehen");
        SpielKartenScript s = karte.AddComponent<SpielKartenScript>();
        // The target is a separate root object, so moving the card does not move it.
        s.zielTransform = Obj(name + "Ziel").transform;
        s.zielTransform.position = new Vector3(0, 4, -6);
        // particleSystems starts empty; the particle parent is an empty child object.
        s.particleSystems = new ParticleSystem[0];
        s.particleSystemsParent = Obj(name + "Partikel", karte.transform);
        return s;
    }

    /// <summary>
    /// Builds an active decoration whose default PopUp state has no clip, so it fires no events;
    /// its Plopp sound does not play on awake.
    /// </summary>
    static void PopUp(string name, float timeDelay, bool isBaum)
    {
        GameObject go = Obj(name);
        Anim(go, "PopUp");
        Audio(go, "Plopp");
        PopUpScript1 popUp = go.AddComponent<PopUpScript1>();
        popUp.timeDelay = timeDelay;
        popUp.isBaum = isBaum;
        popUp.particle = Particles(name + "Schnee", go.transform);
    }
}
