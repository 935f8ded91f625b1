using UnityEngine;

public class DaemonScript : MonoBehaviour
{
    /// <summary>
    /// The demon dies: its death animation plays.
    /// </summary>
    public void deamonDie()
    {
        GetComponent<Animator>().Play("DaemonDie");
    }
}
