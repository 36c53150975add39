/*
 * Drives the player's Rigidbody from input: the axes feed a force each physics step, Jump gives an
 * impulse against the current gravity, and Left Shift flips the global gravity. Any collision
 * re-arms both jump and the switch. Start makes gravity point down to match flipped being false.
 */
using UnityEngine;

public class Pmovement : MonoBehaviour
{
    public float speed;
    public float maxSpeed;

    public float jumpPower;
    private bool isJumping;
    private bool flipped;

    private bool canSwitch = true;

    private Rigidbody body;
   
    private float xInput;
    private float zInput;

    // Start is called before the first frame update
    void Start()
    {
        body = GetComponent<Rigidbody>();
        if(Physics.gravity.y > 0)
        {
            Physics.gravity *= -1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        xInput = Input.GetAxis("Horizontal");
        // Forward and back input is half as strong as sideways input.
        zInput = 0.5f * Input.GetAxis("Vertical");

        if(Input.GetButtonDown("Jump") && !isJumping)
        {
            isJumping = true;
            if(!flipped)
            {
                body.AddForce(Vector3.up * jumpPower, ForceMode.Impulse);
            }
            else
            {
                body.AddForce(Vector3.down * jumpPower, ForceMode.Impulse);
            }
        }
        
        if(Input.GetKeyDown(KeyCode.LeftShift) && canSwitch)
        {
            // Physics.gravity is global, so the flip affects every rigidbody.
            Physics.gravity = new Vector3(Physics.gravity.x, Physics.gravity.y * -1, Physics.gravity.z);
            flipped = !flipped;
            canSwitch = false;
        }
    }

    void FixedUpdate() 
    {
        Vector3 move = new Vector3(xInput, 0, zInput);
        move *= speed;
        move = Vector3.ClampMagnitude(move, maxSpeed);
        body.AddForce(move);
        // Caps velocity at speed, while maxSpeed only caps the applied force.
        body.velocity = Vector3.ClampMagnitude(body.velocity, speed);
    }

    
    void OnCollisionEnter(Collision col) 
    {
        if(isJumping)
        {
            isJumping = false;
        }
        if(!canSwitch)
        {
            canSwitch = true;
        }
    }
}
