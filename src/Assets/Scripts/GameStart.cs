/*
 * Shows a countdown on this object's Text, then removes both start platforms, hides the text and
 * disables this script.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStart : MonoBehaviour
{
    [SerializeField]
    GameObject startPlatform1;

    [SerializeField]
    GameObject startPlatform2;

    private float counter = 6.0f;

    private float timer = 1.0f;

    // Update is called once per frame
    void Update()
    {
        counter -= Time.deltaTime;
        GetComponent<Text>().text = "Starting in\n" + (int)counter;
        // Triggers once one second or less remains, in the same frame the text is set, so 0 is
        // never shown.
        if(counter <= timer) 
        {
            Destroy(startPlatform1);
            Destroy(startPlatform2);
            GetComponent<Text>().enabled = false;
            this.enabled = false;
        }
    }
}
