using UnityEngine;

public class ButtonController : MonoBehaviour
{
    public GameObject Menu; // in game menu
    public GameObject CueBall; // Cue Ball object
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Hooked to the start button; the cue ball is inactive until this reveals it, so no shot can
    /// be taken before then.
    /// </summary>
    public void StartButton() // allows the player to player to press a button
    {
        // dissapears the menu so that the
        // CueBall gets shown so the veiwer can play the game
        Menu.SetActive(false);
        CueBall.SetActive(true);
    }
    /// <summary>
    /// Unity calls this name on quit as well as through the button; inside the editor
    /// Application.Quit does nothing.
    /// </summary>
    public void OnApplicationQuit()
    {
        // Stops the Game on button press
        Application.Quit();
    }
}
