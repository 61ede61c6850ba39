using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Manages the behaviour of the black ball during gameplay.
/// </summary>
public class BlackBall : MonoBehaviour
{
    public GameObject poolTable;
    public GameObject cueBall; //script references
    public GameObject endMenu;
    
    private BallsCounting ballCounts;

    // Start is called before the first frame update
    void Start()
    {
        ballCounts = poolTable.GetComponent<BallsCounting>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision) // engine based methods for colliding objects
    {
        // Potting the black while other balls remain reloads the current scene, resetting every
        // count. Once the count is zero this branch is skipped and no restart happens.
        if (collision.gameObject.tag == "Holes" && ballCounts.numberOfBalls != 0) //likewise to the other ball scripts it adds the collition
            
        {                                                            // code so it can collider with the gameObjects tag from the other scripts in this case the hole objects          
            //game over                                        
            // restart game                                                                                      
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex); // restarts level

        }
    }
}
