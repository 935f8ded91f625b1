/*
 * Replaces this object with newWichtel by enabling it and deactivating itself.
 */
using UnityEngine;

public class WichtelAnimController : MonoBehaviour
{
    public GameObject newWichtel;
    public void switchWichtel()
    {
        newWichtel.SetActive(true);
        gameObject.SetActive(false);
    }

}
