/*
 * Runs one of three conversation steps by index: it aims the camera at a saved rotation, waits,
 * and plays the matching dialog through TextScript. After the dialog closes, it starts a stand-up
 * animation and may turn the camera again. replacePresent shows the table present. die turns the
 * radio on, shows the open-present prompt and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WichtelTalkScript : MonoBehaviour
{
    public TextScript textScript;
    public string[] Text1;
    public string[] Text2;
    public string[] Text3;
    public Animator anim;
    public GameController gameController;
    public CamController camController;

    public GameObject presentOnTable;
    public int[] waitTime;
    public RadioScript radioScript;

    public GameObject pressQToOpenPresent;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void talk(int i)
    {
        StartCoroutine(wichtelEnum(i));
    }

    /// <summary>
    /// Indices 0 to 2 select camera preset, dialog and animation; waitTime[i] gives the pause in
    /// seconds before speaking.
    /// </summary>
    IEnumerator wichtelEnum(int i)
    {
        if (i == 0)
        {
            camController.targetRotation = camController.targetRotSaves[2];
        }
        else if (i == 1)
        {
            camController.targetRotation = camController.targetRotSaves[3];
        }
        else if (i == 2)
        {
            camController.targetRotation = camController.targetRotSaves[3];
        }
        yield return new WaitForSeconds(waitTime[i]);
        if (i == 0)
        {
            textScript.Write(Text1);
        }
        else if (i == 1)
        {
            textScript.Write(Text2);
        }
        else if (i == 2)
        {
            textScript.Write(Text3);
        }
        // Waits for writing to start and then stop, so the follow-up runs only after the last line
        // is dismissed.
        yield return new WaitUntil(() => textScript.isWriting);
        yield return new WaitUntil(() => !textScript.isWriting);
        if (i == 0)
        {
            anim.CrossFade("StandUpWichtel3", .2f);
            camController.targetRotation = camController.targetRotSaves[3];
        }
        else if (i == 1)
        {
            anim.CrossFade("StandUpWichtel5", .2f);
        }
        else if(i == 2)
        {
            camController.targetRotation = camController.targetRotSaves[0];
            anim.CrossFade("StandUpWichtel7", 1f);
        }
    }

    public void replacePresent()
    {
        presentOnTable.SetActive(true);
    }

    public void die()
    {
        radioScript.turnOnRadio();
        pressQToOpenPresent.SetActive(true);
        // Destroying the object also ends any coroutine still running on it.
        Destroy(gameObject);
    }
}
