using UnityEngine;

public class BallsCounting : MonoBehaviour
{
    public int numberOfBalls = 15; // Stores and counts the number of balls

    public GameObject cueBall;
    public GameObject endMenu; // results menu

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so clearing the table hides the cue ball and shows the end menu as
        // soon as the count hits zero.
        if (numberOfBalls == 0)
        {
            cueBall.SetActive(false);
            endMenu.SetActive(true);
        }
    }
}
