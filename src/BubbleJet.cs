using System.Collections.Generic;
using UnityEngine;

public class BubbleJet : MonoBehaviour
{
    public float bubbleSpeed = 10;
    //A list of gameobjects to spawn randomnly. think pokeball
    public int max_bubbles = 60;
    public List<GameObject> bubbleList = new List<GameObject>();
    List<Color> colors = new List<Color>();

    void Start()
    {
        // Random first delay staggers several launchers so they do not fire in step.
        Invoke("ShootBubble", Random.Range(.01f, 1f));
        colors.Add(Color.magenta);
        colors.Add(Color.green);
        colors.Add(Color.red);
        colors.Add(Color.blue);
        colors.Add(Color.clear);
        colors.Add(Color.yellow);
        colors.Add(Color.cyan);
        colors.Add(Color.grey);
        colors.Add(new Color32(255, 215, 000, 255));//Gold
        colors.Add(new Color32(000, 255, 000, 255));//Neon Green
        colors.Add(new Color32(255, 182, 193, 255));//Pink
    }

    private int countBubbleVolume()
    {
        int sum = 0;
        GameObject[] bubbles = GameObject.FindGameObjectsWithTag("Bubble");
        foreach(GameObject b in bubbles)
        {
            // Matches by name substring, so clone names like "GiantBubble(Clone)" still count; an
            // unmatched name weighs 1.
            if(b.name.Contains("GiantBubble"))
            {
                sum += 3;
            }else if(b.name.Contains("LargeBubble"))
            {
                sum += 4;
            }else if (b.name.Contains("MegaBubble"))
            {
                sum += 5;
            }else
            {
                sum++;
            }
        }

        return sum;
    }
    void ShootBubble()
    {
            // Weighted count, not object count: giant adds 3, large 4, mega 5, any other 1. With
            // max 60, twelve mega bubbles already fill the crowd.
            if (countBubbleVolume() < max_bubbles)
            {//provide an upper limit  of bubbles.
                //Generate a random number to pull from the list. This makes the bubble coming out of the cannon 'random'
                int bubbleIndex = Random.Range(0, bubbleList.Count);
                //Instantiate or 'make' a shell bubble out of out bubblelList[]. pulled randomly above
                GameObject b = Instantiate(bubbleList[bubbleIndex], transform.position, transform.rotation);
                // Requires every prefab in bubbleList to carry a Rigidbody and Renderer; an empty
                // list throws on indexing.
                b.GetComponent<Rigidbody>().velocity = transform.forward * bubbleSpeed;
                int colorIndex = Random.Range(0, colors.Count);
                // Setting material makes a per-instance copy, so each bubble keeps its own colour.
                b.GetComponent<Renderer>().material.color = colors[colorIndex];
            }
        
        //since we are recurssive, invokes method shootbubble on its self again. Think of the RECURSIVE manner
        Invoke("ShootBubble", .4f);
    }
 }
