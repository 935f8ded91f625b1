using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the camera between saved poses: setMode(i) makes pose i the target of position and
/// rotation, and each frame the camera moves a step toward it.
/// </summary>
public class CamController : MonoBehaviour
{
    public Transform[] targetPosSaves; // gespeicherte Kamerapositionen, eine pro Modus (0 - 15)
    public Transform[] targetRotSaves; // gespeicherte Blickrichtungen (0 - 3)
    public Transform targetRotation;
    public Transform player;
    public float moveSpeed = 3f;
    public float turnSpeed = 3f;
    public float shakeStrength = 0.1f;

    private Transform targetPosition;
    private bool isLookingAtPlayer;
    private float shakeTime;

    public void setMode(int i)
    {
        targetPosition = targetPosSaves[i];
        targetRotation = targetPosSaves[i];
        isLookingAtPlayer = false;
    }

    public void lookAtPlayer(int i)
    {
        setMode(i);
        // Bleibt auf den Spieler gerichtet bis zum nächsten Modus
        isLookingAtPlayer = true;
    }

    public void shakeForSec(float sec)
    {
        shakeTime = sec;
    }

    void Update()
    {
        if (targetPosition != null)
        {
            transform.position = Vector3.Lerp(transform.position, targetPosition.position, moveSpeed * Time.deltaTime);
        }

        if (isLookingAtPlayer)
        {
            transform.LookAt(player);
        }
        else if (targetRotation != null)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation.rotation, turnSpeed * Time.deltaTime);
        }

        // Wackeln
        if (shakeTime > 0)
        {
            shakeTime -= Time.deltaTime;
            transform.position += new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * shakeStrength;
        }
    }
}
