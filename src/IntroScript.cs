/*
 * After timeDelay seconds it hands dialog to textScript, waits for the writing to start and then
 * to finish, shows the fade-to-black object and loads sceneToChangeTo two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class IntroScript : MonoBehaviour
{
    public TextScript textScript;
    public string[] dialog;
    public float timeDelay;
    public string sceneToChangeTo;
    public GameObject blackScreenFadeToBlack;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void Awake()
    {
        StartCoroutine(IntroEnum());
    }
    IEnumerator IntroEnum()
    {
        yield return new WaitForSeconds(timeDelay);
        textScript.Write(dialog);
        // Waiting for isWriting to turn true first keeps the next wait from passing at once if the
        // flag is not yet set.
        yield return new WaitUntil(()=>textScript.isWriting);
        yield return new WaitUntil(()=>!textScript.isWriting);
        blackScreenFadeToBlack.SetActive(true);
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene(sceneToChangeTo);
    }
}
