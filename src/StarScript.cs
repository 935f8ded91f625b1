/*
 * Pickup that, when an object named PlayerEndgame enters its trigger, turns on double roll in the
 * end-game controller and swaps its visuals for effects.
 */
using UnityEngine;

public class StarScript : MonoBehaviour
{
    public GameObject visuals;
    public GameObject effects;
    public EndGameController endGameController;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.name == "PlayerEndgame")
        {
            endGameController.isDoubleRollActive = true;
            effects.SetActive(true);
            visuals.SetActive(false);
        }
    }

}
