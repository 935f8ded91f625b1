using UnityEngine;

/// <summary>
/// The end cutscene's animation stays frozen until the present is opened.
/// </summary>
public class EndCutsceneScript : MonoBehaviour
{
    public Animator anim;

    void Start()
    {
        anim.speed = 0;
    }

    public void presentAnimation()
    {
        anim.speed = 1;
        anim.Play("EndCutscene");
    }
}
