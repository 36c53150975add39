/*
 * Every 2.2 seconds, spawns one or two platforms in lanes at x 8, 0 and -8, using a random prefab
 * and the shared speed, and sometimes turns on obstacle children. The first interval counts from
 * Time.time, and later ones count from zero. Two platforms in one spawn always take different
 * lanes.
 */
using UnityEngine;

public class PlatformSpawn2 : MonoBehaviour
{
    [SerializeField]
    GameObject[] platforms = new GameObject[4];

    private float spawnrate = 2.2f;

    private float timer;

    private float pos1 = 8;
    private float pos2;
    private float pos3 = -8;

    public int platTypes;

    public float platSpeed = -0.2f;

    // Start is called before the first frame update
    void Start()
    {
        platTypes = platforms.Length; 
        timer = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if(timer >= spawnrate)
        {
            timer = 0;

            // The integer overload returns 0 or 1, so r < 0.7 only for 0, giving two platforms
            // about half the time.
            float r = Random.Range(0, 2);
            int numPlat = 0;
            if(r < 0.7f)
            {
                numPlat = 2;
            }
            else
            {
                numPlat = 1;
            }
            // Holds the lane taken by the previous platform in this spawn, with 0 meaning none
            // yet.
            int gap = 0;
            

            for(int i = 0; i < numPlat; i++)
            {
                bool validPos = false;
                GameObject platform;
                float random = Random.Range(1, 4);
                Vector3 pos = new Vector3();

                // Redraws lane 1, 2 or 3 until it differs from gap; once gap is set, each draw is
                // accepted two times in three.
                while(validPos == false)
                {
                
                    if(random == 1 && gap != 1) 
                    {
                        pos = new Vector3(pos1, transform.position.y, transform.position.z);
                        gap = 1;
                        validPos = true;
                        break;
                    }
                    else if(random == 2 && gap != 2) 
                    {
                        pos = new Vector3(pos2, transform.position.y, transform.position.z);
                        gap = 2;
                        validPos = true;
                        break;
                    }
                    else if(random == 3 && gap != 3) 
                    {
                        pos = new Vector3(pos3, transform.position.y, transform.position.z);
                        gap = 3;
                        validPos = true;
                        break;
                    }
                    else
                        random = Random.Range(1, 4);
                }


                int thisPlat = Random.Range(0, platTypes);
                platform = Instantiate(platforms[thisPlat]);
                // Moves from the prefab's own position by pos in its local space; pos carries the
                // spawner's y and z.
                platform.transform.Translate(pos);
                platform.GetComponent<PlatformMovementScript>().speed = platSpeed;

                // 1 enables the first child, 2 enables the first two, and 0 or 3 leaves the
                // children as the prefab has them.
                int obst = Random.Range(0, 4);
                if(obst == 1)
                {
                    platform.transform.GetChild(0).gameObject.SetActive(true);
                }
                else if(obst == 2)
                {
                    platform.transform.GetChild(0).gameObject.SetActive(true);
                    platform.transform.GetChild(1).gameObject.SetActive(true);
                } 
            }
        }
    }  
}
