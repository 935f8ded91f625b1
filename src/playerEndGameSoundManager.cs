/*
 * Picks the footstep sound by position: below z -61 it plays sounds[1] of PlaySoundOS, otherwise
 * sounds[0].
 */
using UnityEngine;

public class playerEndGameSoundManager : MonoBehaviour
{
    public PlaySoundOS playSoundScript;
    public void playFootStepSound()
    {
        if(transform.position.z < -61)
        {
            playSoundScript.playSound(2);
        }
        else
        {
            playSoundScript.playSound(1);
        }
    }
}
