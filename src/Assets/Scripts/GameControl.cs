using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControl : MonoBehaviour
{
    [SerializeField]
    Text startText;

    private float startTimer;

    private int coins;

    // Start is called before the first frame update
    void Start()
    {
        startTimer = 3 * Time.deltaTime;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape)) {
            // Quitting does nothing when run inside the editor.
            Application.Quit();
        }
        if(Input.GetKeyDown(KeyCode.Return)) {
            // Reloading the scene recreates this object, which resets the coin count to zero.
            SceneManager.LoadScene("SampleScene");
        }
    }

    public int getCoins()
    {
        return coins;
    }

    public void addCoins(int num)
    {
        // There is no upper bound, and a negative argument lowers the total.
        coins += num;
    }
}
