/*
 * Plays a cutscene. startCon points the camera with mode 12 and plays the dialog through
 * TextScript, then plays an animation once writing has started and ended. camTurnAround switches
 * to mode 13, shows a black fade, narrows the field of view and then loads sceneToLoad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SantaClausScene : MonoBehaviour
{
    public string[] dialog;
    public TextScript textScript;

    private Animator anim;
    public CamController camController;
    public GameObject blackScreenFade;
    public string sceneToLoad;

    void Start()
    {
        anim = GetComponent<Animator>();
    }

    public void startCon()
    {
        camTurnToSanta();
        StartCoroutine(testCor());
    }

    IEnumerator testCor()
    {
        textScript.Write(dialog);

        // Waits for writing to begin before waiting for it to end, so the second wait cannot pass
        // before the dialog has started.
        yield return new WaitUntil(() => textScript.isWriting);
        yield return new WaitUntil(() => !textScript.isWriting);

        Debug.Log("ENDINGANIMATION");
        anim.Play("santaGetJumpedOn");
    }

    public void camTurnToSanta()
    {
        camController.setMode(12);
    }

    public void camTurnAround()
    {
        camController.setMode(13);
        StartCoroutine(SetFieldOfViewLow(5, 1.5f));
    }

    IEnumerator SetFieldOfViewLow(int newFOV, float time)
    {
        blackScreenFade.SetActive(true);

        Camera camera = camController.GetComponent<Camera>();
        // Without a Camera, the fade stays on and no scene is loaded.
        if (camera == null)
        {
            Debug.LogError("Camera component not found!");
            yield break;
        }

        float startFOV = camera.fieldOfView;
        float elapsed = 0f;

        while (elapsed < time)
        {
            elapsed += Time.deltaTime;
            // Mathf.Lerp clamps elapsed/time to 1, so overshooting on the last frame cannot go
            // past newFOV.
            camera.fieldOfView = Mathf.Lerp(startFOV, newFOV, elapsed / time);
            yield return null;
        }

        camera.fieldOfView = newFOV;
        // Reached only after the full zoom, e.g. 1.5 seconds from the current field of view down
        // to 5.
        SceneManager.LoadScene(sceneToLoad);
    }

    void Update()
    {

    }
}
