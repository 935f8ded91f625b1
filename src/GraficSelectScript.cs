/*
 * Lets the player choose between normal and pixelated rendering with Q or E, stores the choice
 * under the "Pixelate" PlayerPrefs key, then waits for a second Q or E before fading to black and
 * loading the "Intro" scene. Start freezes all four animators and the shared particle system, so
 * nothing moves until a choice is made. Each switch method then unfreezes only the chosen side and
 * hides the other. Update keeps the cursor locked and hidden every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GraficSelectScript : MonoBehaviour
{
    public Animator animLeft;
    public Animator animRight;
    public Sprite spritePixelatedComplete;
    public Animator picLeft;
    public Animator picRight;
    public GameObject particleSystemL;
    public GameObject particleSystemR;
    public GameObject youCanAlwaysPressG;
    public GameObject strich;
    public ParticleSystem particleSystem;
    public GameObject blackScreen;
    private void Awake()
    {
        StartCoroutine(graficSelectCor());
    }
    private void Update()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    IEnumerator graficSelectCor()
    {
        // Polls once per frame; if both keys are held in the same frame, the Q branch wins because
        // it is checked first.
        yield return new WaitUntil(()=>Input.GetKey(KeyCode.Q) || Input.GetKey(KeyCode.E));
        if(Input.GetKey(KeyCode.Q))
        {
            switchToNormal();
            PlayerPrefs.SetInt("Pixelate", 0);
        }
        else
        {
            switchToPixelated();
            PlayerPrefs.SetInt("Pixelate", 1);
        }
        strich.SetActive(false);
        yield return new WaitForSeconds(1);
        youCanAlwaysPressG.SetActive(true);
        // GetKey reports held keys, not new presses, so without these pauses a key still held from
        // the first choice would satisfy the next wait at once.
        yield return new WaitForSeconds(3.5f);
        yield return new WaitUntil(()=> Input.GetKey(KeyCode.Q) || Input.GetKey(KeyCode.E));
        blackScreen.SetActive(true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("Intro");
    }
    private void switchToNormal()
    {
        // The normal choice hides the right picture by making its Image fully transparent, not by
        // deactivating it.
        picRight.GetComponent<Image>().color = new Color(0f,0f,0f,0f);
        animRight.gameObject.SetActive(false);
        animLeft.Play("NormalSelected");
        animLeft.speed = 1;
        animLeft.GetComponent<AudioSource>().Play();
        picLeft.speed = 1;
        particleSystemL.SetActive(true);
        particleSystem.Play();
    }
    private void switchToPixelated()
    {
        // The pixelated choice swaps in the completed sprite instead of hiding the picture.
        picRight.GetComponent<Image>().sprite = spritePixelatedComplete;
        animLeft.gameObject.SetActive(false);
        animRight.Play("PixelatedSelected");
        animRight.speed = 1;
        animRight.GetComponent<AudioSource>().Play();
        picRight.speed = 1;
        particleSystemR.SetActive(true);
        particleSystem.Play();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Speed 0 holds each animator still until a switch method sets the chosen pair back to 1.
        animLeft.speed = 0;
        animRight.speed = 0;
        picLeft.speed = 0;
        picRight.speed = 0;
        particleSystem.Stop();
    }
}
