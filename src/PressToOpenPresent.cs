/*
 * Plays a prompt animation until E is held, then plays the opening effects and hides the present.
 * After 0.1 s it hands over to the end cutscene or to gameController.StartGame, depending on
 * isEndgame. A second after the hand-over, the prompt animator freezes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PressToOpenPresent : MonoBehaviour
{
    public GameController gameController;
    public GameObject present;
    public ParticleSystem particleSystem;
    public bool isEndgame;
    public EndCutsceneScript endCutsceneScript;
    // Start is called before the first frame update
    void Start()
    {
        // Stopped before play begins so the particles only appear once E is pressed.
        particleSystem.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void Awake()
    {
        StartCoroutine(openPresentEnum());
        GetComponent<Animator>().Play("TextAnim1");
        GetComponent<Animator>().speed = 1;
    }
    IEnumerator openPresentEnum()
    {
        yield return new WaitUntil(()=>Input.GetKey(KeyCode.E));
        GetComponent<Animator>().Play("TextAnim2");
        particleSystem.Play();
        present.SetActive(false);
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.1f);
        if(isEndgame)
        {
            endCutsceneScript.presentAnimation();
        }
        else
        {
            gameController.StartGame();
        }

        yield return new WaitForSeconds(1);
        // Speed 0 holds TextAnim2 on its current frame.
        GetComponent<Animator>().speed = 0;
    }
}
