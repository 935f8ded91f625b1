/*
 * Keeps a field object frozen until popUp starts its animator and sound, lets callers swap and
 * restore its material, and sinks it via fieldDisable. The sink spawns fire under the animated
 * object, replays the sink-in clip, then deactivates the whole object after two seconds. Fire left
 * from that sink is destroyed when the object is enabled again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FeldScript : MonoBehaviour
{
    public Animator anim;
    public MeshRenderer meshRenderer;
    /// <summary>
    /// Captured in Start, so resetMat called before Start assigns null.
    /// </summary>
    Material originalMat;
    public bool isPoppedUp;


    public GameObject firePrefab;
    GameObject fireInst;

    public void changeMat(Material mat)
    {
        meshRenderer.material = mat;
    }

    public void resetMat()
    {
        meshRenderer.material = originalMat;
    }

    void OnEnable()
    {
        if (fireInst)
        {
            fireInst.transform.parent = null;
            fireInst.SetActive(false);
            Destroy(fireInst);
        }
    }

    void Awake()
    {
        if (fireInst)
        {
            fireInst.transform.parent = null;
            fireInst.SetActive(false);
            Destroy(fireInst);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // Zero speed holds the animator still until popUp or disableCor sets it to 1.
        anim.speed = 0;
        originalMat = meshRenderer.material;
    }

    public void popUp()
    {
        anim.speed = 1;
        isPoppedUp = true;
        GetComponent<AudioSource>().Play();
    }
    public void fieldDisable()
    {
        Debug.Log("JAHAHAHAHAH");
        StartCoroutine(disableCor());
    }

    IEnumerator disableCor()
    {
        fireInst = Instantiate(firePrefab) as GameObject;
        // Parented at local origin with half scale, so the fire moves with the sinking animation.
        fireInst.transform.parent = anim.gameObject.transform;
        fireInst.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        fireInst.transform.localScale = new Vector3(.5f, .5f, .5f);
        anim.GetComponent<AudioSource>().Play();

        anim.Play("FeldSinkIn", 0, 0.0f);
        anim.speed = 1;

        yield return new WaitForSeconds(2);

        gameObject.SetActive(false);

    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
