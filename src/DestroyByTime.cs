using UnityEngine;

public class DestroyByTime : MonoBehaviour
{
    public float time = 30;
    // Start is called before the first frame update
    void Start()
    {
        // Removes the object after time seconds; useful for one-shot effects.
        Destroy(gameObject, time);
    }
}
