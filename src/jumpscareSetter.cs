using UnityEngine;

public class jumpscareSetter : MonoBehaviour
{
    public GameObject[] jumpscares; // eine Jumpscare-Variante pro Nussknacker-Modus

    /// <summary>
    /// Shows the jumpscare variant of the given nutcracker mode and hides the others.
    /// </summary>
    public void setJumpscare(int mode)
    {
        for (int i = 0; i < jumpscares.Length; i++)
        {
            jumpscares[i].SetActive(i == mode);
        }
    }
}
