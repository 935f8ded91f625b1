using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class NussknackerCountingScript : MonoBehaviour
{
    // Textkomponenten für die Augen
    public GameController gameController;
    public TMP_Text textEye1; // Text für das erste Auge
    public TMP_Text textEye2; // Text für das zweite Auge
    private int counter1; // Zähler für das erste Auge
    private int counter2; // Zähler für das zweite Auge
    public float countSpeed = 1.0f; // Geschwindigkeit der Zahlenaktualisierung in Sekunden
    public int wuerfelMin = 1; // Minimale Würfelzahl
    public int wuerfelMax = 4; // Maximale Würfelzahl
    public bool isCounting; // Gibt an, ob das Counting aktiv ist
    private Coroutine countingCoroutine1; // Referenz auf die erste Coroutine
    private Coroutine countingCoroutine2; // Referenz auf die zweite Coroutine
    public Animator drawerAnim;
    public TMP_Text text11;
    public TMP_Text text12;
    public CamController camController;
    public GameObject fireBackground;
    public Light light2;
    public List<ParticleSystem> particleSystems;
    public TMP_Text beschwoerungstext1;
    public TMP_Text beschwoerungstext2;

    public TMP_Text deer_text;
    public TMP_Text walnut_text_1;
    public TMP_Text walnut_text_2;
    public List<int> sumCounter;
    public int movesPer3Matches = 15;
    public int matchCount;
    public int leftOverSum;
    public SetAnimSpeed0Start drawer;

    private void Awake()
    {
        leftOverSum = movesPer3Matches;
    }
    /// <summary>
    /// Deals three rolls that together always use up movesPer3Matches; with 15, the first two leave
    /// 2 to 12 for the last.
    /// </summary>
    public void setCounter()
    {
        int min = 1;
        int max = 6;

        // Reset Logik
       if (matchCount == 3)
        {
            matchCount = 0;
            leftOverSum = movesPer3Matches;
        }

        // Zufallszahlen mit Bedingung
        if (matchCount < 2)
        {
            counter1 = Random.Range(min, max + 1);
            counter2 = Random.Range(min, max + 1);

            // Erneutes Würfeln, falls Bedingungen nicht erfüllt sind: the rolls still to come
            // (two after the first, one after the second) must be able to use up the rest.
            while (leftOverSum - (counter1 + counter2) < 2 * (2 - matchCount) || leftOverSum - (counter1 + counter2) > 12 * (2 - matchCount))
            {
                counter1 = Random.Range(min, max + 1);
                counter2 = Random.Range(min, max + 1);
            }
        }
        else
        {
            // Dritter Durchgang Logik
            int remainingSum = leftOverSum;
            // Picks counter1 so counter2 is the remainder, for example a remainder of 9 gives
            // counter1 3 to 6.
            counter1 = Random.Range(min, Mathf.Min(max, remainingSum - min) + 1);
            counter2 = remainingSum - counter1;

            // Anpassung, falls Grenzwerte überschritten werden
            if (counter2 < min || counter2 > max)
            {
                // Fallback splits the remainder evenly, for example 11 becomes 5 and 6.
                counter1 = remainingSum / 2;
                counter2 = remainingSum - counter1;
            }
        }

        // Update leftOverSum und matchCount
        leftOverSum -= (counter1 + counter2);
        matchCount++;
    }
    /// <summary>
    /// Logs three rounds of three rolls for checking the sum rule; the wait comes only after all
    /// rounds.
    /// </summary>
    public IEnumerator testCounting(){
        int c=1;
        while (c < 4){
        for(int i=0; i<3; i++)
        {
                setCounter();
                int sum=counter1+counter2;
                Debug.Log("Runde: "+c+"-"+i+"   Counter 1: "+counter1 +"   Counter2: "+counter2+"   Sum: "+sum);
        }
                c=c+1;
            }
            yield return new WaitForSeconds(4);
    }
    public void deerRoll()
    {
        isCounting=true;
        setCounter();
        int deer_sum=counter1+counter2;
        deer_text.text= deer_sum.ToString();
        GetComponent<Animator>().CrossFade("BigNutCrackerAnim3",0.07f);
    }
    public void walnutRoll()
    {
        isCounting=true;
        setCounter();
        walnut_text_1.text=counter1.ToString();
        walnut_text_2.text=counter2.ToString();
        GetComponent<Animator>().CrossFade("BigNutCrackerAnim6",0.07f);
    }
    public void walnutRollReset(){
        camController.setMode(0);
        StartCoroutine(bugAnimFix());}
    IEnumerator bugAnimFix(){
        // Holds isCounting for 0.65 seconds so a new roll cannot start while the animation is
        // still returning.
        yield return new WaitForSeconds(0.65f);
        isCounting=false;
    }
    public void deerReset(){
        GetComponent<Animator>().Play("BigNutCrackerIdle2");
        camController.setMode(0);
        isCounting=false;
    }
    public void eyesToDeer(){
        camController.setMode(15);
        camController.transform.position = camController.targetPosSaves[15].position;
    }
    public void roll11()
    {
    }
    public void roll12()
    {
    }

    public void setIsCountingFalse()
    {
        isCounting = false;
    }
    public void beschwoerungsRoll()
    {
       
        isCounting = true;
        GetComponent<Animator>().CrossFade("BigNutCrackerAnim4", 0.07f);
        setCounter();
        beschwoerungstext1.text= counter1.ToString();
        beschwoerungstext2.text= counter2.ToString();
    }
    public void beschwoerungsRoll2()
    {
        isCounting = true;
        GetComponent<Animator>().CrossFade("BigNutCrackerAnim5",0.07f);
        // Fixed 3 and 3 do not go through setCounter, so leftOverSum and matchCount are untouched.
        counter1=3;
        counter2=3;
        beschwoerungstext1.text = counter1.ToString();
        beschwoerungstext2.text = counter2.ToString();
    }

    
    public int getCurrentZug()
    {
        Debug.Log((counter1 + counter2));
        return (counter1+counter2);
    }
    void Start()
    {
        // Runs the first setCounter at start, so the first visible roll already counts toward the
        // three-roll total.
        StartCoroutine(StopAllParticleSystems());
        // Initialisiere die Zähler beim Starten des Spiels
        setCounter();
        textEye1.text = counter1.ToString(); // Setze den Text 1 auf den Anfangswert
        textEye2.text = counter2.ToString(); // Setze den Text 2 auf den Anfangswert
    }

    
    public void slotMachine()
    {
        // Returns early while counting so a second call cannot start duplicate eye coroutines.
        if (isCounting) return; // Verhindere doppelte Ausführung

        isCounting = true;
        countingCoroutine1 = StartCoroutine(CountRoutine(textEye1, true));
        countingCoroutine2 = StartCoroutine(CountRoutine(textEye2, false));
    }

    public void drawerOpen1()
    {
        drawer.drawerOpen();
        isCounting = true;
        setCounter();
        text11.text = counter1.ToString();
        text12.text = counter2.ToString();
    }
    public void drawerClose()
    {
        isCounting = false;
        setCamMode(0);
    }
 
    private IEnumerator CountRoutine(TMP_Text text, bool isEye1)
    {
        // Zufällige Richtung: +1 (hoch) oder -1 (runter)
        int randomDirection = Random.Range(0, 2) == 0 ? 1 : -1; // Zufällig: 0 -> +1, 1 -> -1

        // Start mit einer zufälligen Zahl anstatt der aktuellen Zählung
        if (isEye1)
        {
            counter1 = Random.Range(wuerfelMin, wuerfelMax + 1); // Zufällige Zahl für Auge 1
        }
        else
        {
            counter2 = Random.Range(wuerfelMin, wuerfelMax + 1); // Zufällige Zahl für Auge 2
        }

        // In einer Schleife wechselt der Zähler zufällig hoch oder runter, bis isCounting auf false gesetzt wird
        while (isCounting)
        {
            // Aktualisieren des jeweiligen Zählers basierend auf der Richtung
            if (isEye1)
            {
                counter1 += randomDirection;

                // Begrenzen des Zählers auf den gültigen Bereich mit Reset
                if (counter1 > wuerfelMax)
                {
                    counter1 = wuerfelMin; // Reset auf Minimum
                }
                else if (counter1 < wuerfelMin)
                {
                    counter1 = wuerfelMax; // Reset auf Maximum
                }

                text.text = counter1.ToString(); // Aktualisiere den Text von Auge 1
            }
            else
            {
                counter2 += randomDirection;

                // Begrenzen des Zählers auf den gültigen Bereich mit Reset
                if (counter2 > wuerfelMax)
                {
                    counter2 = wuerfelMin; // Reset auf Minimum
                }
                else if (counter2 < wuerfelMin)
                {
                    counter2 = wuerfelMax; // Reset auf Maximum
                }

                text.text = counter2.ToString(); // Aktualisiere den Text von Auge 2
            }

            yield return new WaitForSeconds(countSpeed); // Warte bis zur nächsten Zählung
        }
    }

    public void StopCounting()
    {
        // Returns early when idle; otherwise the eyes show the last counted values.
        if (!isCounting) return; // Verhindere doppelte Ausführung

        isCounting = false;

        if (countingCoroutine1 != null) StopCoroutine(countingCoroutine1);
        if (countingCoroutine2 != null) StopCoroutine(countingCoroutine2);


        textEye1.text = counter1.ToString();
        textEye2.text = counter2.ToString();
    }

    public void summonFire()
    {
        shakeCam();
    }
    public void letFireDissappear()
    {
        fireBackground.GetComponent<FireAtHomeScript>().TurnOffFire();
    }
    public void setCamMode(int i)
    {
        camController.setMode(i);
    }
    public void shakeCam()
    {
        camController.shakeForSec(0.65f);
        fireBackground.GetComponent<FireAtHomeScript>().TurnOnFire();
        light2.enabled = true;
    }
   

    private void SaveAllParticleSystems(Transform parent)
    {
        foreach (Transform child in parent)
        {
            // Only direct children and grandchildren are searched, not deeper levels.
            if (child == null)
                continue;

            ParticleSystem ps = child.GetComponent<ParticleSystem>();
            if (ps != null)
            {
                particleSystems.Add(ps);
            }

            //für Verschachtelte Objekte
            foreach (Transform subChild in child)
            {
                if (subChild == null)
                    continue;

                ParticleSystem subPs = subChild.GetComponent<ParticleSystem>();
                if (subPs != null)
                {
                    particleSystems.Add(subPs);
                }
            }
        }
    }

    public IEnumerator PlayAllParticleSystems()
    {
        yield return StartCoroutine(ControlParticleSystems(true, 0.06f));
    }
    public IEnumerator StopAllParticleSystems()
    {
        
        yield return StartCoroutine(ControlParticleSystems(false, 0f));
    }
     private IEnumerator ControlParticleSystems(bool play, float w8Time)
    {
        foreach (ParticleSystem ps in particleSystems)
        {
            if (play)
            {
                ps.Play();
            }
            else
            {
                ps.Stop();
            }

            // Plays are staggered 0.06 seconds apart, while stops use no delay but still yield
            // once per system.
            yield return new WaitForSeconds(w8Time); // Wartezeit zwischen den Partikelsystemen
        }
    }
}
