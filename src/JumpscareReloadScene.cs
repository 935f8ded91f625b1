/*
 * After w8TillReset seconds, or at once through reloadMap, it does one of two things. With a
 * GameController assigned, it reactivates and resets that controller and then hides this object.
 * Otherwise it reloads SceneToLoad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class JumpscareReloadScene : MonoBehaviour
{
    public float w8TillReset;
    public GameController gameController;
    public string SceneToLoad;

    private void Awake()
    {
        StartCoroutine(resetCor());
    }
    IEnumerator resetCor()
    {
       
        yield return new WaitForSeconds(w8TillReset);
        if(gameController != null)
        {
            gameController.gameObject.SetActive(true);
            gameController.resetMap();
            gameController.rebuildKarteIfNoetig();
            gameObject.SetActive(false);
        }
        else
        {
            SceneManager.LoadScene(SceneToLoad);
        }
    }
    public void reloadMap()
    {
        if(gameController != null)
        {
            gameController.gameObject.SetActive(true);
            gameController.resetMap();
            gameController.rebuildKarteIfNoetig();
            // Deactivating this object also stops its running coroutine, so calling reloadMap
            // during the wait prevents a second reset.
            gameObject.SetActive(false);
        }
        else
        {
            SceneManager.LoadScene(SceneToLoad);
        }
        
    }
}
