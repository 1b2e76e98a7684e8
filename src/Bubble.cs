/*
 * Removes the bubble after life seconds or when Pop is called, leaving three effects where it was.
 */
using UnityEngine;

public class Bubble : MonoBehaviour
{
    public GameObject popSplash;
    public GameObject expodeSplash;
    public GameObject flash;
    public float life = 60f;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("Pop", life);
    }

    public void Pop()
    {
        // Destroy takes effect after this frame, so the position is still valid below.
        Destroy(gameObject);
        Instantiate(popSplash, transform.position, popSplash.transform.rotation);
        Instantiate(expodeSplash, transform.position, expodeSplash.transform.rotation);
        Instantiate(flash, transform.position, flash.transform.rotation);
    }
     
}
