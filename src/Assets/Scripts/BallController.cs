using UnityEngine;

public class BallController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Raises the ball's spin cap so it can spin faster than the physics default allows.
        GetComponent<Rigidbody>().maxAngularVelocity = 100.0f;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
