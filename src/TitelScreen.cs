/*
 * Title screen that freezes its animator on load and runs two waits in parallel: holding E quits
 * the application, while holding Q resumes the animation, shows a black screen and loads
 * GameIntro.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitelScreen : MonoBehaviour
{

    public GameObject blackScreen;

    private void Awake()
    {
        GetComponent<Animator>().speed = 0;
        StartCoroutine(w8ForQuit());
        StartCoroutine(w8ForPlay());
    }

    IEnumerator w8ForQuit()
    {
        yield return new WaitUntil(() => Input.GetKey(KeyCode.E));
        Application.Quit();
    }

    IEnumerator w8ForPlay()
    {
        yield return new WaitUntil(() => Input.GetKey(KeyCode.Q));
        GetComponent<Animator>().speed = 1;
        blackScreen.SetActive(true);
        // Lets the resumed animation run before the scene changes.
        yield return new WaitForSeconds(1.2f);
        SceneManager.LoadScene("GameIntro");
    }

}
