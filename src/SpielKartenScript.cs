using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpielKartenScript : MonoBehaviour
{
    public float animationsDauer = 1f;  // Dauer der Animation in Sekunden
    public Transform zielTransform;  // Die Ziel-Position und -Rotation (SpielStartPosition)
    public ParticleSystem[] particleSystems;
    public GameObject particleSystemsParent;
    public bool isBurned;

    public void ZieheKarte()
    {
        GetComponent<AudioSource>().Play();
        GetComponent<Animator>().speed = 1;
        StartCoroutine(BewegeKarteCoroutine());
    }
    void Start()
    {
        GetComponent<Animator>().speed = 0;
    }

    private IEnumerator BewegeKarteCoroutine()
    {
        // Re-parented first so the target position is simply the parent's origin.
        transform.parent = zielTransform;
        Vector3 startPosition = transform.localPosition;
        Quaternion startRotation = transform.rotation;
        Vector3 zielPosition = Vector3.zero;  // Die Ziel-Position ist der Nullpunkt im Parent

        float elapsedTime = 0f;

        while (elapsedTime < animationsDauer)
        {
            elapsedTime += Time.deltaTime;
            // t reaches or passes 1 on the last step; the values after the loop fix any overshoot
            // or leftover error from frame timing.
            float t = elapsedTime / animationsDauer;

            // Bewegung der Karte vom Start zur Ziel-Position (lokalPosition im Parent)
            transform.localPosition = Vector3.Lerp(startPosition, zielPosition, t);

            // Rotation der Karte von der Start-Rotation zur Ziel-Rotation (zielTransform)
            transform.rotation = Quaternion.Slerp(startRotation, zielTransform.rotation, t);

            yield return null;
        }

        // Sicherstellen, dass die Karte exakt am Ziel ist und ihre Rotation und Position stimmt
        transform.localPosition = zielPosition;
        // With animationsDauer at 0 or less the loop is skipped and the card snaps straight here.
        transform.rotation = zielTransform.rotation;
    }
    public void burnKarte()
    {
        StartCoroutine(setParticleSystemsOnBurn());
    }
    IEnumerator setParticleSystemsOnBurn()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<Animator>().CrossFade("BurnCard",0.2f);
        yield return new WaitForSeconds(1);
        // isBurned only becomes true 1.5 seconds after the call, when the burn crossfade has
        // started.
        isBurned = true;
    }

}
