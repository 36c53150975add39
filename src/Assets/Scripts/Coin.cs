/*
 * Gives one coin to the GameControl on the object named GameController when a Player-tagged
 * collider enters this trigger, then destroys the coin.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    private int value = 1;
    private GameControl control;

    // Start is called before the first frame update
    void Start()
    {
        control = GameObject.Find("GameController").GetComponent<GameControl>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            control.addCoins(value);
            Destroy(gameObject);
        }
    }
}
