using UnityEngine;

public class RandomAnimSpeed : MonoBehaviour
{
    public float min;
    public float max;
    // Start is called before the first frame update
    void Start()
    {
        // Random speed in the min to max range makes copies animate out of step.
        GetComponent<Animator>().speed = Random.Range(min,max);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
