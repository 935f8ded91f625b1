using UnityEngine;

public class NutcrackerAugeScript : MonoBehaviour
{
    public Transform playerTransform;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns the eye every frame to face the player.
        transform.LookAt(playerTransform);
    }
}
