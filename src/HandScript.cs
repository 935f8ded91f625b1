/*
 * Drives one die-rolling hand. startCount shows a prompt and starts two coroutines side by side:
 * one cycles the displayed number on a timer, the other waits for this hand's key (E for the
 * second hand, Q otherwise). The private buttonPressed flag links them, so after a press the
 * counting loop ends at its next check and currentNumber keeps the rolled value. The public
 * isCounting flag turns false 0.2 seconds after the press.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class HandScript : MonoBehaviour
{
    public Animator anim;
    public bool isCounting;
    public GameObject[] ziffern;
    public GameObject pressButtonToRoll;
    private bool buttonPressed;
    public GameObject lightEffectOnCube;
    public ParticleSystem particle;
    public TMP_Text text;
    public bool isSecondHand;
    public AudioSource audioSource;
    public MeshRenderer cubeMesh;
    public bool isSchroomed;
    /// <summary>
    /// Values already shown in the current shroom cycle; emptied once it holds currentCountNumber
    /// entries, so within a cycle each value appears once.
    /// </summary>
    private List<int> shroomWurfList;
    public int currentNumber = 1;
    /// <summary>
    /// Ticks per second: 6 gives an interval of about 0.167 s, and twice that while isSchroomed.
    /// </summary>
    public float countSpeed = 6;
    public int currentCountNumber = 6;


    public void changeMat(Material mat)
    {
        cubeMesh.material = mat;
    }


    // Start is called before the first frame update
    void Start()
    {
        particle.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void Awake()
    {
        particle.Stop();
    }
    public void startCount()
    {
        isCounting = true;
        StartCoroutine(countWuerfel());
    }
    IEnumerator waitForButton()
    {
        if(isSecondHand)
        {
            yield return new WaitUntil(()=>Input.GetKey(KeyCode.E));
        }
        else
        {
            yield return new WaitUntil(()=>Input.GetKey(KeyCode.Q));
        }

        buttonPressed = true;
        pressButtonToRoll.SetActive(false);
        anim.Play("Player_Würfel_3");
        StartCoroutine(effectEn());

        yield return new WaitForSeconds(0.2f);
        // currentNumber is already final here, because the counting loop only changes it after
        // checking buttonPressed.
        isCounting = false;
        
        yield return new WaitForSeconds(2f);
        buttonPressed = false;
    }
    IEnumerator countWuerfel()
    {
        // Cleared before the coroutines start, so a flag still set from a roll less than 2 s ago
        // cannot end the new count at once.
        buttonPressed = false;
        anim.Play("Player_Würfel_1");
        pressButtonToRoll.SetActive(true);
        StartCoroutine(waitForButton());
        StartCoroutine(countAnim());
        yield return null;
    }
    IEnumerator countAnim()
    {
        // Random.Range with ints excludes the upper bound, so +1 makes the start value fall in
        // 1..currentCountNumber.
        currentNumber = Random.Range(1,currentCountNumber+1);
        float countInterval = 1f / countSpeed; // Berechnung des Intervalls basierend auf der Anzahl der Durchgänge pro Sekunde
        shroomWurfList = new List<int>();

        while (!buttonPressed) // Solange der Button nicht gedrückt wurde
        {
            if(!isSchroomed)
            {
                // Normal mode steps in order and wraps; with currentCountNumber 6 the display runs
                // 5, 6, 1, 2.
                if (currentNumber == currentCountNumber)
                {
                    currentNumber = 1; // Zurück auf 1, wenn das Maximum erreicht ist
                }
                else
                {
                    currentNumber += 1; // Hochzählen
                }
            }
            else
            {
                int previouseShroomZug = currentNumber;
                // Redraws until the value is neither the one just shown nor one already used this
                // cycle. With 6 faces, after 3, 5 and 1 only 2, 4 or 6 can come next.
                do{currentNumber = Random.Range(1,currentCountNumber+1);}while(previouseShroomZug == currentNumber || shroomWurfList.Contains(currentNumber));
                shroomWurfList.Add(currentNumber);
                // After a reset the previous-value check still applies, so a new cycle never opens
                // with the last number of the old one.
                if(shroomWurfList.Count == currentCountNumber)
                {
                    shroomWurfList = new List<int>();
                }
            }
            
            text.text = currentNumber.ToString(); // Die aktuelle Zahl aktualisieren und anzeigen
            audioSource.PlayOneShot(audioSource.clip);
            // Shroom mode waits two intervals per tick, which halves its pace.
            if(isSchroomed)
            {
                yield return new WaitForSeconds(countInterval); // Das berechnete Intervall warten
            }
            yield return new WaitForSeconds(countInterval); // Das berechnete Intervall warten
        }
    }
    IEnumerator effectEn()
    {
        // Turning the object off and then on re-enables it even when it is still active from a
        // roll less than 4 s ago.
        lightEffectOnCube.SetActive(false);
        lightEffectOnCube.SetActive(true);
        lightEffectOnCube.GetComponent<AudioSource>().Play();
        particle.Play();
        yield return new WaitForSeconds(4);
        lightEffectOnCube.SetActive(false);
    }

}
