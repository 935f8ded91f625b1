using UnityEngine;

public class Levitation : MonoBehaviour
{
    public float positionAmplitude = 0.3f;  // Amplitude der Positionsbewegung
    public float positionFrequency = 0.2f;  // Frequenz der Positionsbewegung in Hertz
    public float rotationAmplitude = 5f;    // Amplitude der Rotationsbewegung in Grad
    public float rotationFrequency = 1f;    // Frequenz der Rotationsbewegung in Hertz

    private Vector3 initialPosition;
    private Quaternion initialRotation;

    void Start()
    {
        // Initiale Position und Rotation des GameObjects speichern
        initialPosition = transform.position;
        initialRotation = transform.rotation;
    }

    /// <summary>
    /// Offsets are always relative to the pose saved in Start, so the motion never drifts. At 0.2
    /// Hz the sine argument is Time.time*0.2 radians, so one full cycle takes about 31 seconds.
    /// </summary>
    void Update()
    {
        // Schwebende Bewegung für Position
        Vector3 positionOffset = new Vector3(
            Mathf.Sin(Time.time * positionFrequency) * positionAmplitude,
            Mathf.Cos(Time.time * positionFrequency) * positionAmplitude,
            Mathf.Sin(Time.time * positionFrequency * 0.5f) * positionAmplitude
        );

        // Schwebende Bewegung für Rotation
        Vector3 rotationOffset = new Vector3(
            Mathf.Sin(Time.time * rotationFrequency) * rotationAmplitude,
            Mathf.Cos(Time.time * rotationFrequency) * rotationAmplitude,
            Mathf.Sin(Time.time * rotationFrequency * 0.5f) * rotationAmplitude
        );

        // Anwenden der Bewegung auf das GameObject
        transform.position = initialPosition + positionOffset;
        // Rotation is applied on top of the starting rotation, swinging up to plus or minus
        // rotationAmplitude degrees on each axis.
        transform.rotation = initialRotation * Quaternion.Euler(rotationOffset);
    }
}
