using UnityEngine;

public class PlatformSpawnScript : MonoBehaviour
{
    [SerializeField]
    GameObject[] platforms = new GameObject[4];

    private int spawnrate = 150;

    private int timer;
    private float range = 6f;

    private int ceiling_distance = 10;

    public int platTypes;

    private float oldX;

    private float newX;

    private float difSpeed = -0.065f;

    private bool onCeiling;

    private Quaternion upsideDown;

    // Start is called before the first frame update
    void Start()
    {
        platTypes = platforms.Length; 
        oldX = transform.position.x;
        onCeiling = false; //platforms start on floor
        upsideDown = Quaternion.Euler(180, 180, 0); //used to spawn upside-down platforms
    }

    // Update is called once per frame
    void Update()
    {
        timer++;
        // Counts frames, not time, so the spawn interval depends on the frame rate.
        if(timer >= spawnrate)
        {
            //Increase the range of variation
            if(range <= 20) {
                range += 10;
            }
            timer = 0;
            // Each platform lands within ±range of the previous one's x, so the path drifts.
            newX = Random.Range(oldX-range, oldX+range);
            
            int ceil = Random.Range(0,2);
            if(ceil == 0) //ceil will equal 0 50% of the time 
            {
                // Half the time the platform switches between floor and ceiling.
                onCeiling = !onCeiling;
            }

            //spawns on floor
            if(onCeiling == false)
            {
                GameObject plat = Instantiate(platforms[Random.Range(0, platTypes)], new Vector3(newX, transform.position.y, transform.position.z), Quaternion.identity);
                plat.GetComponent<PlatformMovementScript>().speed = difSpeed;
            } 
            //spawns on ceiling
            else
            {
                // Ceiling platforms spawn 10 units higher and are flipped upside down.
                GameObject plat = Instantiate(platforms[Random.Range(0, platTypes)], new Vector3(newX, transform.position.y+ceiling_distance, transform.position.z), upsideDown);
                plat.GetComponent<PlatformMovementScript>().speed = difSpeed;
            }

            oldX = newX;
        }
    }
}
