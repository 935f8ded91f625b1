/*
 * Walks the menus from the title through the intro dialogue and back to the title, and checks the
 * stored graphics choice, the pixelated view and the dropdown sample. Keys go through Engine.Press
 * and scene changes are read from Engine.Lines; PlayerPrefs holds the Pixelate choice that
 * GameIntro stores and Game reads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1 to 4 and 18: title, graphics choice, pixelated view, dialogue, dropdown sample.
public class MenuTests
{
    [Fact]
    public void TitleScreen_QStartsTheGame_EQuits()
    {
        Play.Load("Title");
        Engine.Press(KeyCode.E);
        Assert.True(Engine.quit);

        // Reloading resets Engine.quit and the log before Q is tried.
        Play.Load("Title");
        Engine.Press(KeyCode.Q);
        Assert.True(Play.Find<TitelScreen>().blackScreen.activeSelf);
        // Q shows the black screen at once, and GameIntro follows within 1.2 seconds.
        Engine.Run(1.2f);
        Assert.True(Play.Saw("[scene] GameIntro"));
    }

    [Fact]
    public void GraphicsChoice_StoresPixelate_ThenGoesOnToIntro()
    {
        Play.Load("GameIntro");
        Engine.Press(KeyCode.Q);
        Assert.Equal(0, PlayerPrefs.GetInt("Pixelate"));

        Play.Load("GameIntro");
        Engine.Press(KeyCode.E);
        Assert.Equal(1, PlayerPrefs.GetInt("Pixelate"));
        Assert.True(Play.Saw("[anim] PixeligRechts: PixelatedSelected"));
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // A key pressed right after the choice does not lead on within 2 seconds; only E pressed 5
        // seconds after the choice reaches Intro within 1 second.
        Engine.Press(KeyCode.Q);
        Engine.Run(2);
        Assert.False(Play.Saw("[scene] Intro"));
        Engine.Run(3);
        Engine.Press(KeyCode.E);
        Engine.Run(1);
        Assert.True(Play.Saw("[scene] Intro"));
    }

    [Fact]
    public void PixelatedView_FollowsTheStoredChoice_AndGTogglesIt()
    {
        PlayerPrefs.SetInt("Pixelate", 1);
        Play.Load("Game");
        Engine.Run(0.1f);
        LockMouse view = Play.Find<LockMouse>();
        // With Pixelate at 1 the camera renders into the render texture shown by the image object;
        // G switches both off and writes 0 back.
        Assert.Same(view.pixelatedRenderTexture, view.playCam.targetTexture);
        Assert.True(view.renderTextureImageObject.activeSelf);

        Engine.Press(KeyCode.G);
        Assert.Null(view.playCam.targetTexture);
        Assert.False(view.renderTextureImageObject.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Pixelate"));
    }

    [Fact]
    public void Dialogue_TypesEachLineWithItsSpeaker_ThenTheIntroFadesToTheGame()
    {
        Play.Load("Intro");
        TextScript box = Play.Find<TextScript>();
        Play.Until(() => box.isWriting && box.text.maxVisibleCharacters > 0);
        Assert.Equal("Erzähler", box.nameText.text);
        Assert.Equal(box.colors[0], box.nameText.color);
        Assert.True(box.text.maxVisibleCharacters < box.text.text.Length);

        // The first Q only completes the line being typed; the second moves on to the next line.
        Engine.Press(KeyCode.Q);
        Assert.Equal(box.text.text.Length, box.text.maxVisibleCharacters);
        Engine.Press(KeyCode.Q);
        Assert.StartsWith("Auf dem Tisch", box.text.text);
        // Two mouse clicks bring the dialogue on to the elf, shown in colors[1]; the elf's mouth
        // talks and then stops after 2 seconds.
        Engine.Press(KeyCode.Mouse0);
        Engine.Press(KeyCode.Mouse0);
        Assert.Equal("Wichtel", box.nameText.text);
        Assert.Equal(box.colors[1], box.nameText.color);
        Assert.Equal("ElfTalk", box.elfMouthAnim.currentState);
        Engine.Run(2);
        Assert.Equal("ElfTalkNot", box.elfMouthAnim.currentState);
        // Q on the last line ends the dialogue and hides the name, and the Game scene must follow
        // within 3 seconds.
        Engine.Press(KeyCode.Q);
        Assert.False(box.isWriting);
        Assert.False(box.nameText.gameObject.activeSelf);
        Play.Until(() => Play.Saw("[scene] Game"), 3);

        Play.Load("Endgame");
        box = Play.Find<TextScript>();
        Play.Until(() => box.pressEToGoOn.activeSelf);
        Assert.Equal("Du hast überlebt. Frohe Weihnachten!", box.text.text);
        // The endgame text waits for the key: Title comes only after Q.
        Assert.False(Play.Saw("[scene] Title"));
        Engine.Press(KeyCode.Q);
        Assert.True(Play.Saw("[scene] Title"));
    }

    [Fact]
    public void DropdownSample_ShowsTheSelectedValues_OrAnErrorWhenNothingIsSelected()
    {
        DropdownSample sample = Scenes.Dropdown();
        TMPro.TMP_Text text = sample.transform.Find("Auswahl").GetComponent<TMPro.TMP_Text>();
        TMPro.TMP_Dropdown withPlaceholder = sample.transform.Find("DropdownMit").GetComponent<TMPro.TMP_Dropdown>();
        sample.transform.Find("DropdownOhne").GetComponent<TMPro.TMP_Dropdown>().value = 2;
        withPlaceholder.value = 1;
        sample.OnButtonClick();
        // The text joins both values, with DropdownOhne first: 2 from DropdownOhne, then 1 from
        // DropdownMit.
        Assert.Equal("Selected values:\n2 - 1", text.text);

        // A value of -1 means no option is chosen on the dropdown with a placeholder, which gives
        // the error text.
        withPlaceholder.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
    }
}
