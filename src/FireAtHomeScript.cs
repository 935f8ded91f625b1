/*
 * Starts or stops all particle systems in fireEffects together; in the Game scene these are the
 * flames and smoke behind the house.
 */
using UnityEngine;

public class FireAtHomeScript : MonoBehaviour
{
    public ParticleSystem[] fireEffects; // Feuer hinter dem Haus

    public void TurnOnFire()
    {
        foreach (ParticleSystem fire in fireEffects)
        {
            fire.Play();
        }
    }

    public void TurnOffFire()
    {
        foreach (ParticleSystem fire in fireEffects)
        {
            fire.Stop();
        }
    }
}
