/*
 * When a Player-tagged collider enters this trigger, shows the game-over text with the coin count
 * from GameControl, hides the coin text and destroys the player object.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameEnd : MonoBehaviour
{
    [SerializeField]
    Text over;

    GameControl gc;

    [SerializeField]
    Text coins;

    // Start is called before the first frame update
    void Start()
    {
        gc = GameObject.Find("GameController").GetComponent<GameControl>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            
            over.text = "GAME OVER\nScore: " + gc.getCoins();
            over.enabled = true;
            coins.enabled = false;
            
            Destroy(other.gameObject);
        }
    }
}
