using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class CueController : MonoBehaviour
{
    private LineRenderer cue;
    // Start is called before the first frame update
    void Start()
    {
        cue = GetComponent<LineRenderer>(); // Gets Line Rendere
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Always redraws exactly two points, replacing whatever line was shown before.
    /// </summary>
    public void RenderCue(Vector3 startPos, Vector3 endPos)
    { // Shows the user where to hit the ball
        cue.positionCount = 2;
        cue.SetPositions(new Vector3[] { startPos, endPos });
    }
}
