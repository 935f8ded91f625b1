using UnityEngine;

public class KarteScript : MonoBehaviour
{
    public GameObject[] schrooms; // Pilze auf dieser Karte

    /// <summary>
    /// Shows all shrooms of this board again.
    /// </summary>
    public void resetSchrooms()
    {
        foreach (GameObject schroom in schrooms)
        {
            schroom.SetActive(true);
        }
    }
}
