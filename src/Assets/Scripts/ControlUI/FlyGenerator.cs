/*
 * Spawns a randomly chosen fly prefab at a random spot and angle after each random wait of one to
 * three seconds. It keeps the spawned objects in a list so cleanScreen can destroy them all at
 * once.
 */
using System.Collections.Generic;
using UnityEngine;


public class FlyGenerator : MonoBehaviour
{
    public GameObject[] flies;
    private int minTime = 1;
    private int maxTime = 4;

    private List<GameObject> spawnedFlies = new List<GameObject>();

    private float timeDeltaToLastSpawn = 0.0f;
    private float timeDeltaToNextSpawn;

    // Start is called before the first frame update
    void Start()
    {
        setNextSpawnTime();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        timeDeltaToLastSpawn += Time.deltaTime;
        if (timeDeltaToLastSpawn >= timeDeltaToNextSpawn)
        {
            spawnFly();
            setNextSpawnTime();
        }
    }

    private void setNextSpawnTime()
    {
        // Integer Range excludes the maximum, so with 1 and 4 the wait is 1, 2 or 3 seconds.
        timeDeltaToNextSpawn = UnityEngine.Random.Range(minTime, maxTime);
    }

    private void spawnFly()
    {
        timeDeltaToLastSpawn = 0;
        int selectedFlyToSpawn = UnityEngine.Random.Range(0, flies.Length);

        Quaternion randomRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 360));

        // The spawn area spans the view of an orthographic camera centred on the origin:
        // half-height is orthographicSize and half-width is that times the screen aspect. For
        // example, size 5 at 1920x1080 gives x within ±8.9 and y within ±5. Rotation is a whole
        // number of degrees from 0 to 359.
        spawnedFlies.Add(
            Instantiate(flies[selectedFlyToSpawn],
            new Vector2(
                UnityEngine.Random.Range(-Camera.main.orthographicSize * Screen.width/Screen.height, Camera.main.orthographicSize * Screen.width / Screen.height),
                UnityEngine.Random.Range(-Camera.main.orthographicSize, Camera.main.orthographicSize)),
            randomRotation));
    }

    public void cleanScreen()
    {
        foreach(var fly in spawnedFlies)
        {
            Destroy(fly);
        }

        spawnedFlies.RemoveAll(o => o == null);
    }
}
