using UnityEngine;

public class PlaySoundOS : MonoBehaviour
{
    public AudioClip[] sounds;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void playSound(int i)
    {
        // Index 0 plays the source's own clip; 1 and up map to sounds[i-1].
        if(i == 0)
        {
            GetComponent<AudioSource>().PlayOneShot(GetComponent<AudioSource>().clip);
        }
        if(i >= 1)
        {
            GetComponent<AudioSource>().PlayOneShot(sounds[i-1]);
        }
        
    }
}
