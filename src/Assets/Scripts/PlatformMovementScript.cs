/*
 * Moves the object by speed along its local z each physics step.
 */
using UnityEngine;

public class PlatformMovementScript : MonoBehaviour
{
    public float speed;

    void FixedUpdate()
    {
        transform.Translate(0f, 0f, speed);
    }
}
