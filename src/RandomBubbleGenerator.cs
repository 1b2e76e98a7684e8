using UnityEngine;

/// <summary>
/// Empty component with no spawning logic of its own.
/// </summary>
public class RandomBubbleGenerator : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
