using UnityEngine;
using UnityEngine.UI;

public class SchroomFilter : MonoBehaviour
{
    /// <summary>
    /// Turns the shroom filter over the screen off.
    /// </summary>
    public void setSchroomOff()
    {
        GetComponent<Image>().enabled = false;
    }
}
