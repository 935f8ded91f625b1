/*
 * Makes an object pop up after a random delay. Start freezes its Animator and stops the optional
 * particle. The coroutine started in Awake then waits and resumes the animation, particle and
 * sound. For isBaum objects, it sets a random animation speed one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopUpScript1 : MonoBehaviour
{
    public float timeDelay;
    public int delayFactor = 1;

    public ParticleSystem particle;
    public bool isBaum;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Animator>().speed = 0;
        if(particle != null)
        {
            particle.Stop();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void Awake()
    {
        StartCoroutine(enumPopUp());
    }
    IEnumerator enumPopUp()
    {
        // The random part scales with delayFactor; with delayFactor 2 and timeDelay 1 the wait
        // lies between 1.02 and 5.02 s.
        yield return new WaitForSeconds(Random.Range(0.01f,2.01f)*delayFactor+timeDelay);
        GetComponent<Animator>().speed = 1;
        if(particle!= null)
        {
            particle.Play();
        }
        GetComponent<AudioSource>().Play();
        if(isBaum)
        {
            yield return new WaitForSeconds(1);
            // A float range, so each object animates at its own speed between 0.7 and 1.2.
            GetComponent<Animator>().speed = Random.Range(0.7f,1.2f);
        }
        yield return new WaitForSeconds(1);
    }
}
