using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpikesScript : MonoBehaviour
{
    public GameObject playerSpikes;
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
        StartCoroutine(trapEnum());
    }
    public void playSound()
    {
        GetComponent<AudioSource>().Play();
    }
    IEnumerator trapEnum()
    {
        yield return new WaitForSeconds(2);
        // Toggling off then on restarts the spike object's animation and effects.
        playerSpikes.SetActive(false);
        playerSpikes.SetActive(true);
    }
}
