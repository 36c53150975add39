using UnityEngine;
using UnityEngine.UI;

public class CoinDisplay : MonoBehaviour
{
    [SerializeField]
    Text coinText;

    private GameControl control;

    // Start is called before the first frame update
    void Start()
    {

        // Needs a scene object named "GameController" that has a GameControl component.
        control = GameObject.Find("GameController").GetComponent<GameControl>();

    }

    // Update is called once per frame
    void Update()
    {


        // Refreshed every frame, so the text always matches the current total.
        coinText.text = "Coins x " + control.getCoins();
    }
}
