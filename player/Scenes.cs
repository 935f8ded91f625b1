// The game's scenes, built in code as the engine's scene files would build them: every script where
// its callers put it, blank placeholders for art and sound, and clips whose events carry the flow.
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// These names are what scripts load by: the Game scene's reload and the intro ask for "Game",
    /// the Santa scene for "Endgame", the end text for "Title". Dropdown is not registered; callers
    /// build it directly.
    /// </summary>
    public static void Register()
    {
        Engine.Register("Title", Title);
        Engine.Register("GameIntro", GameIntro);
        Engine.Register("Intro", Intro);
        Engine.Register("Game", Game);
        Engine.Register("Endgame", Endgame);
    }

    /// <summary>
    /// Every builder creates objects through this; one passed false stays hidden, with all its
    /// children, until something activates it.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static TMP_Text Text(string name, string text, Transform parent = null, bool active = true)
    {
        TMP_Text t = Obj(name, parent, active).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// With no default state, enabling the object plays nothing, and the animator has no state
    /// until a script calls Play.
    /// </summary>
    static Animator Anim(GameObject go, string defaultState = null)
    {
        Animator a = go.AddComponent<Animator>();
        a.defaultState = defaultState;
        return a;
    }

    /// <summary>
    /// One clip per state name: calling again for the same state replaces the clip. Events fire
    /// within a frame in the order given, so each call lists them in rising time.
    /// </summary>
    static void Clip(Animator a, string state, float length, params AnimationEvent[] events)
    {
        a.clips[state] = new AnimationClip { name = state, length = length, events = events };
    }

    static AnimationEvent Ev(float time, string function, int argument = 0)
    {
        // Only the int argument is set; floatParameter stays 0 and stringParameter null.
        return new AnimationEvent { time = time, functionName = function, intParameter = argument };
    }

    /// <summary>
    /// A null clip name still gives a clip object, only one without a name, as for the dialogue box
    /// and the GameController.
    /// </summary>
    static AudioSource Audio(GameObject go, string clip, bool playOnAwake = false)
    {
        AudioSource s = go.AddComponent<AudioSource>();
        s.clip = Sound(clip);
        s.playOnAwake = playOnAwake;
        return s;
    }

    /// <summary>
    /// Every call makes a new placeholder clip; two calls with one name give two objects.
    /// </summary>
    static AudioClip Sound(string name) => new AudioClip { name = name };

    static ParticleSystem Particles(string name, Transform parent) => Obj(name, parent).AddComponent<ParticleSystem>();

    static void Title()
    {
        GameObject titel = Obj("Titel");
        Anim(titel, "TitelAnimation");
        titel.AddComponent<TitelScreen>().blackScreen = Obj("Schwarzbild", null, false);
        Text("TitelText", "Q: Spielen   E: Beenden");
    }

    /// <summary>
    /// The particle fields here are plain hidden GameObjects, not ParticleSystems; only
    /// g.particleSystem is a real one.
    /// </summary>
    static void GameIntro()
    {
        GameObject auswahl = Obj("Grafikauswahl");
        GraficSelectScript g = auswahl.AddComponent<GraficSelectScript>();
        g.animLeft = Anim(Obj("NormalLinks", auswahl.transform));
        Audio(g.animLeft.gameObject, "Auswahl");
        g.animRight = Anim(Obj("PixeligRechts", auswahl.transform));
        Audio(g.animRight.gameObject, "Auswahl");
        g.picLeft = Anim(Obj("BildLinks", auswahl.transform));
        g.picLeft.gameObject.AddComponent<Image>();
        g.picRight = Anim(Obj("BildRechts", auswahl.transform));
        g.picRight.gameObject.AddComponent<Image>();
        g.spritePixelatedComplete = new Sprite { name = "PixeligKomplett" };
        g.particleSystemL = Obj("PartikelLinks", auswahl.transform, false);
        g.particleSystemR = Obj("PartikelRechts", auswahl.transform, false);
        g.youCanAlwaysPressG = Text("HinweisG", "Mit G kannst du jederzeit umschalten. Q oder E: weiter", auswahl.transform, false).gameObject;
        g.strich = Obj("Strich", auswahl.transform);
        g.particleSystem = Particles("Partikel", auswahl.transform);
        g.blackScreen = Obj("Schwarzbild", null, false);
        Text("AuswahlText", "Q: Normal   E: Pixelig", auswahl.transform);
    }

    // The dialogue box; each line's first digit picks the speaker's name and colour.
    static TextScript TextBox(Animator elfMouth, Animator santa)
    {
        GameObject box = Obj("Textbox");
        box.AddComponent<Image>();
        Audio(box, null);
        TextScript t = box.AddComponent<TextScript>();
        t.text = Text("Dialog", "", box.transform);
        t.writeSpeed = 0.03f;
        t.pressEToGoOn = Text("Weiter", "Q: weiter", box.transform, false).gameObject;
        t.soundClips = new[] { Sound("Stimme") };
        t.elfMouthAnim = elfMouth;
        t.santaAnim = santa;
        t.colors = new[] { new Color(1, 1, 1), new Color(0.2f, 0.8f, 0.2f), new Color(0.9f, 0.1f, 0.1f) };
        t.names = new[] { "Erzähler", "Wichtel", "Weihnachtsmann" };
        t.nameText = Text("Name", "", box.transform);
        t.textbox2Image = Obj("Textbox2", box.transform).AddComponent<Image>();
        return t;
    }

    static void Intro()
    {
        IntroScript intro = Obj("Intro").AddComponent<IntroScript>();
        // The intro builds its own mouth and Santa figure at the root, apart from the Game
        // scene's.
        intro.textScript = TextBox(Anim(Obj("WichtelMund")), Anim(Obj("SantaFigur")));
        // Two narrator lines, then one from the elf.
        intro.dialog = new[]
        {
            "0Heiligabend. Draußen fällt der Schnee, im Haus ist es still.",
            "0Auf dem Tisch liegt ein altes Brettspiel, das gestern noch nicht da war.",
            "1Psst... willst du mit uns spielen?"
        };
        intro.timeDelay = 1;
        intro.sceneToChangeTo = "Game";
        intro.blackScreenFadeToBlack = Obj("Abblende", null, false);
    }

    static void Endgame()
    {
        GameObject player = Obj("PlayerEndgame");
        player.transform.position = new Vector3(0, 0, -50);
        player.AddComponent<Collider>();
        Audio(player, null);
        PlaySoundOS sounds = player.AddComponent<PlaySoundOS>();
        sounds.sounds = new[] { Sound("SchrittHolz"), Sound("SchrittSchnee") };
        player.AddComponent<playerEndGameSoundManager>().playSoundScript = sounds;
        // Footsteps at 0.5 and 1 second of a one-second clip; once its time reaches the length
        // nothing more fires, so two steps sound unless PlayerWalk is played again.
        Clip(Anim(player, "PlayerWalk"), "PlayerWalk", 1, Ev(0.5f, "playFootStepSound"), Ev(1, "playFootStepSound"));

        EndGameController endGameController = Obj("EndGameController").AddComponent<EndGameController>();
        GameObject stern = Obj("Stern");
        stern.AddComponent<Collider>();
        StarScript star = stern.AddComponent<StarScript>();
        star.visuals = Obj("SternModell", stern.transform);
        // The star's effects start hidden; their sound plays on awake once shown.
        star.effects = Obj("SternEffekte", stern.transform, false);
        Audio(star.effects, "Doppelwurf", true);
        star.endGameController = endGameController;

        GameObject stacheln = Obj("Stacheln");
        Audio(stacheln, "Stachelsound");
        // playSound fires at two seconds of the 2.5-second clip.
        Clip(Anim(stacheln, "SpikesPullOut"), "SpikesPullOut", 2.5f, Ev(2, "playSound"));
        GameObject spielerStacheln = Obj("SpielerStacheln", stacheln.transform);
        Anim(spielerStacheln, "SpikesOut");
        stacheln.AddComponent<SpikesScript>().playerSpikes = spielerStacheln;

        GameObject cutscene = Obj("EndCutscene");
        EndCutsceneScript endCutscene = cutscene.AddComponent<EndCutsceneScript>();
        endCutscene.anim = Anim(cutscene);

        GameObject geschenk = Obj("GeschenkEndgame");
        Anim(geschenk);
        Audio(geschenk, "GeschenkAuf");
        geschenk.AddComponent<TextMeshProUGUI>().text = "E: Geschenk öffnen";
        PressToOpenPresent present = geschenk.AddComponent<PressToOpenPresent>();
        // These link the present to the cutscene, whose animator EndCutsceneScript freezes at
        // Start and restarts in presentAnimation.
        present.isEndgame = true;
        present.endCutsceneScript = endCutscene;
        present.present = Obj("Geschenk", geschenk.transform);
        present.particleSystem = Particles("GeschenkPartikel", geschenk.transform);

        // What the spikes' hit would switch on; it has no controller, so it reloads its scene.
        GameObject jumpscare = Obj("JumpscareEndgame", null, false);
        Audio(jumpscare, "Schrei", true);
        JumpscareReloadScene reload = jumpscare.AddComponent<JumpscareReloadScene>();
        reload.w8TillReset = 3;
        reload.SceneToLoad = "Endgame";

        // No mouth or Santa animator here; the box starts writing its preset line and names Title
        // as the next scene.
        TextScript endText = TextBox(null, null);
        endText.startWriting = true;
        endText.text.text = "Du hast überlebt. Frohe Weihnachten!";
        endText.sceneToChangeTo = "Title";
    }

    // A sample of the text package: a button that shows the two dropdowns' selected values.
    public static DropdownSample Dropdown()
    {
        GameObject go = Obj("DropdownSample");
        DropdownSample sample = go.AddComponent<DropdownSample>();
        Serialize(sample, "text", Obj("Auswahl", go.transform).AddComponent<TextMeshProUGUI>());
        Serialize(sample, "dropdownWithoutPlaceholder", Obj("DropdownOhne", go.transform).AddComponent<TMP_Dropdown>());
        Serialize(sample, "dropdownWithPlaceholder", Obj("DropdownMit", go.transform).AddComponent<TMP_Dropdown>());
        return sample;
    }

    // Sets a private serialized field, as the engine's scene loader does.
    static void Serialize(object target, string field, object value)
    {
        // GetField searches only non-public instance fields of the runtime type, so a base class's
        // private field is not found; a name with no match makes GetField return null and this
        // line throws NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
