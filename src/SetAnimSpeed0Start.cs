using UnityEngine;

/// <summary>
/// Freezes the animator at Start; drawerOpen lets it run.
/// </summary>
public class SetAnimSpeed0Start : MonoBehaviour
{
    void Start()
    {
        GetComponent<Animator>().speed = 0;
    }

    public void drawerOpen()
    {
        GetComponent<Animator>().speed = 1;
    }
}
