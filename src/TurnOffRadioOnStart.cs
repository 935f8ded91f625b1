/*
 * Turns the radio off on Awake and on every OnEnable, so both first activation and later
 * reactivation silence it.
 */
using UnityEngine;

public class TurnOffRadioOnStart : MonoBehaviour
{

    public RadioScript radioScript;
    void Start()
    {
        
    }

    private void OnEnable()
    {
        radioScript.turnOffRadio();
    }

    private void Awake()
    {
        radioScript.turnOffRadio();
    }

    void Update()
    {
        
    }
}
