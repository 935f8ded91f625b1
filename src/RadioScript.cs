/*
 * Starts the radio animator running or frozen according to setRadioOnAtStart, and offers on and
 * off methods that play the matching animation state; only turning on also plays the AudioSource.
 */
using UnityEngine;

public class RadioScript : MonoBehaviour
{
    public bool setRadioOnAtStart;
    private void Awake()
    {
        if(setRadioOnAtStart)
        {
            GetComponent<Animator>().speed = 1;
        }
    }
    private void Start()
    {
        if(!setRadioOnAtStart)
        {
            GetComponent<Animator>().speed = 0;
        }
        if(setRadioOnAtStart)
        {
            GetComponent<Animator>().speed = 1;
        }
    }
    public void turnOnRadio()
    {
        GetComponent<Animator>().speed = 1;
        GetComponent<Animator>().Play("RadioTurnOn");
        GetComponent<AudioSource>().Play();
    }
    void Update()
    {
        
    }
    public void turnOffRadio()
    {
        // Speed is set to 1 first; a frozen animator would otherwise not play RadioTurnOff.
        GetComponent<Animator>().speed =1;
        GetComponent<Animator>().Play("RadioTurnOff");
    }
}
