/*
 * Shows dialog in a TextMeshPro box. Write(string[]) steps through lines whose leading digit picks
 * the speaker's name, colors and talk animation. It reveals each line at writeSpeed with a looped
 * sound, and waits for a fresh press of left mouse or Q before moving on. isWriting stays true
 * meanwhile so other scripts can wait on it. With startWriting set, the parameterless path types
 * out the label's existing text and loads sceneToChangeTo after a press.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TextScript : MonoBehaviour
{
    public bool startWriting;
    public TMP_Text text;
    public float writeSpeed;
    public bool isWriting;
    int currentDialogIndex;
    bool skip;
    public GameObject pressEToGoOn;
    public string sceneToChangeTo;
    public AudioClip[] soundClips;

    public Animator elfMouthAnim;
    public Animator santaAnim;

    public Color[] colors;
    public string[] names;

    public TMP_Text nameText;

    public Image textbox2Image;

    void Start()
    {
        // Box elements stay hidden until a dialog coroutine shows them.
        GetComponent<Image>().enabled = false;
        nameText.gameObject.SetActive(false);
        textbox2Image.enabled = false;
        pressEToGoOn.SetActive(false);
    }

    void Awake()
    {
        // Awake runs before Start, so this intro typing begins and Start then hides the box
        // elements.
        if (startWriting)
        {
            StartCoroutine(WriteEnum());
        }
    }

    public void Write(string[] dialog)
    {
        StartCoroutine(WriteEnum(dialog));
    }

    public void Write()
    {
        StartCoroutine(WriteEnum());
    }

    IEnumerator WriteEnum(string[] dialog)
    {
        int u = 0;
        isWriting = true;
        text.text = "";

        // Waits for release first so the press that started the dialog does not skip the first
        // line.
        yield return new WaitUntil(() => !isPressingInput());

        // With playOnAwake set, enabling the component starts the looped clip; it is enabled only
        // while a line is being revealed.
        GetComponent<AudioSource>().clip = soundClips[u];
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().playOnAwake = true;
        GetComponent<AudioSource>().enabled = false;
        GetComponent<Image>().enabled = true;
        pressEToGoOn.SetActive(true);
        textbox2Image.enabled = true;

        currentDialogIndex = 0;
        while (currentDialogIndex < dialog.Length)
        {
            // The first character must be a digit indexing colors and names; e.g. "1Hello" gives
            // speaker 1 and shows "Hello".
            int anid = int.Parse(dialog[currentDialogIndex][0].ToString());
            textbox2Image.material.color = colors[anid];
            nameText.text = names[anid];
            nameText.color = colors[anid];
            nameText.gameObject.SetActive(true);

            string currentDialog = dialog[currentDialogIndex].Substring(1);
            text.text = currentDialog;
            text.maxVisibleCharacters = 0;

            //sound and animation
            GetComponent<AudioSource>().enabled = true;

            // Speaker 1 drives the elf mouth and speaker 2 drives Santa; other speakers get no
            // animation.
            if(anid == 1)
            {
                elfMouthAnim.Play("ElfTalk");
            }
            else if (anid == 2)
            {
                santaAnim.CrossFade("SantaTalk", .1f);
            }
            // The bound is inclusive so the last step shows every character: "Hello" takes six
            // waits of writeSpeed.
            for (int i = 0; i <= currentDialog.Length; i++)
            {
                text.maxVisibleCharacters = i;
                yield return new WaitForSeconds(writeSpeed);
                // Holding input mid-reveal shows the whole line at once.
                if (isPressingInput())
                {
                    text.maxVisibleCharacters = currentDialog.Length;
                    break;
                }
            }

            if (anid == 1)
            {
                elfMouthAnim.CrossFade("ElfTalkNot", .14f);
            }
            else if (anid == 2)
            {
                santaAnim.CrossFade("SantaTalkIdle", .14f);
            }
            GetComponent<AudioSource>().enabled = false;
            // Release, press, release: a hold used to skip the reveal cannot also advance the
            // line.
            yield return new WaitUntil(() => !isPressingInput());
            yield return new WaitUntil(() => isPressingInput());
            yield return new WaitUntil(() => !isPressingInput());
            currentDialogIndex++;
        }
        text.text = "";
        isWriting = false;
        GetComponent<Image>().enabled = false;
        textbox2Image.enabled = false;
        nameText.gameObject.SetActive(false);
        pressEToGoOn.SetActive(false);
    }

    IEnumerator WriteEnum()
    {
        isWriting = true;
        string currentDialog = text.text;
        text.text = "";
        // Types one character every 0.05 seconds, then shows the prompt after two seconds.
        for (int i = 0; i < currentDialog.Length; i++)
        {
            text.text += currentDialog[i].ToString();
            yield return new WaitForSeconds(0.05f);
        }
        yield return new WaitForSeconds(2f);
        pressEToGoOn.SetActive(true);

        yield return new WaitUntil(() => isPressingInput());
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneToChangeTo);
    }

    private void Update()
    {
        if (isWriting)
        {
            if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
            {
                skip = true;
            }
        }
    }

    public bool isPressingInput()
    {
        // Checks held state rather than a new press, so callers pair it with release waits.
        return Input.GetKey(KeyCode.Mouse0) || Input.GetKey(KeyCode.Q);
    }
}
