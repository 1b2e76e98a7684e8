/*
 * Tracks popped and missed bubble counts and shows them in the score text, popping bubbles under
 * mouse clicks or touches each frame. It picks a random background material at start and again
 * every 45 to 90 seconds through a self-rescheduling Invoke. BubbleMissed is the entry point for
 * misses reported from other objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    int bubblesMissed;
    int bubblesHit;
    Text scoreText;
    public List<Material> backgrounds = new List<Material>();
    // Start is called before the first frame update
    void Start()
    {
        GameObject text = GameObject.FindGameObjectWithTag("ScoreText");
        GameObject bg = GameObject.FindGameObjectWithTag("Background");
        bg.GetComponent<Renderer>().material = backgrounds[Random.Range(0, backgrounds.Count)];
        // Score text is optional; with no ScoreText-tagged object, scoreText stays null and
        // UpdateScore writes nothing.
        if (text != null)
        {
            scoreText = text.GetComponent<Text>();

        }

        // Each ChangeBackground call schedules the next, so the swap repeats for the object's
        // lifetime.
        Invoke("ChangeBackground", Random.Range(45f, 90f));
        UpdateScore();
    }

    void ChangeBackground()
    {
        GameObject bg = GameObject.FindGameObjectWithTag("Background");
        bg.GetComponent<Renderer>().material = backgrounds[Random.Range(0, backgrounds.Count)];
        Invoke("ChangeBackground", Random.Range(45f, 90f));
    }

    public void Quit()
    {
        Application.Quit();
    }

    public void BubbleMissed()
    {
        bubblesMissed += 1;
        UpdateScore();
    }
    void UpdateScore()
    {
        if (scoreText != null)
        {
            scoreText.text = "Popped: " + bubblesHit + "\nMissed: " + bubblesMissed;
        }
    }



    // Update is called once per frame
    void Update()
    {
        GetPlayerInput();
    }

    void GetPlayerInput()
    {
        // On many mobile platforms a touch also raises mouse button 0, so taps are left to the
        // touch loop below.
        if (Input.touchCount == 0 && Input.GetMouseButtonDown(0))//Touch support
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit rayCastHit;
            // Mouse path casts an unlimited-length ray; the hit must carry the Bubble tag before
            // it is popped and counted.
            if (Physics.Raycast(ray, out rayCastHit) && rayCastHit.transform.gameObject.CompareTag("Bubble"))
            {
                rayCastHit.transform.gameObject.SendMessage("Pop");
                bubblesHit += 1;
                UpdateScore();
            }
        }
        for (int i = 0; i < Input.touchCount; ++i)
        {//MOBILE DEVICE
            Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
            RaycastHit rayCastHit;
            // Every active touch is tested each frame, not only on touch start, so a held finger
            // pops any bubble that moves under it.
            if (Physics.Raycast(ray, out rayCastHit, 9999))
            {//Detect whats under out thumb and pop it.
                if (rayCastHit.transform.CompareTag("Bubble"))
                {
                    rayCastHit.transform.gameObject.SendMessage("Pop");
                    bubblesHit += 1;
                    UpdateScore();
                }
            }

        }
    }
}
