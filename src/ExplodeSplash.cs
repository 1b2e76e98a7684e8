using System.Collections.Generic;
using UnityEngine;

public class ExplodeSplash : MonoBehaviour
{
    AudioSource soundPlayer;
    public List<AudioClip> popSounds = new List<AudioClip>();
    // Start is called before the first frame update
    void Start()
    {
        soundPlayer = GetComponent<AudioSource>();
        // Throws if popSounds is empty or no AudioSource is attached.
        soundPlayer.PlayOneShot(popSounds[Random.Range(0, popSounds.Count)]);

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
