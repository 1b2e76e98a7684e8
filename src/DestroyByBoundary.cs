using UnityEngine;

public class DestroyByBoundary : MonoBehaviour
{
    GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("MainCamera");
    }

    private void OnTriggerEnter(Collider other)
    {
        // Any collider entering the boundary counts as a miss and is destroyed, not only bubbles.
        player.SendMessage("BubbleMissed");
        Destroy(other.gameObject);
    }
}
