/*
 * Builds an endless road grid around the car out of chunk prefabs placed chunkdistance apart by
 * integer grid index. Each frame, Update turns the car position into a grid index. When that index
 * changes, every chunk except the previous one and the new one is destroyed. Each open street side
 * of the new chunk then grows a neighbour, and each neighbour gets a navigation plane, NPC cars
 * and, on crossroads, a checkpoint.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelGenerator : MonoBehaviour
{
    private static System.Random rnd = new System.Random();
    public GameObject nmplanePrefab;
    public GameObject car;
    public List<Chunk> CrossRoadChunks;
    public List<Chunk> StreetChunks;

    public GameObject Checkpoint;
    public NPCSpawner npcSpawner;


    private Chunk currentChunk;
    private List<Chunk> chunkList = new List<Chunk>();

    public float chunkdistance = 50.0f;


    // Start is called before the first frame update
    void Start()
    {
        // The starting chunk is always a street piece at grid index (0, 0), which sits at the
        // world origin.
        currentChunk = Instantiate(getNewRandomStreetChunk());
        currentChunk.ID = new Index2D(0, 0);
        chunkList.Add(currentChunk);
        createAdjacentChunks();
    }

    private Chunk createChunk(Chunk.direction direction, Index2D index, bool crossroad)
    {
        Chunk newChunk;

        if (crossroad)
        {
            newChunk = Instantiate(getNewRandomCrossRoadChunk());
        }
        else
        {
            newChunk = Instantiate(getNewRandomStreetChunk());
        }

        // Rotates the chunk by the direction's enum value times 90 degrees about Y and places it
        // chunkdistance apart per grid step. For example, index (2, -1) with a distance of 50
        // lands at (100, 0, -50).
        newChunk.transform.rotation = Quaternion.Euler(0, (float)direction * 90, 0);
        newChunk.transform.position = new Vector3(chunkdistance * index.x, 0, chunkdistance * index.z);

        newChunk.ID.x = index.x;
        newChunk.ID.z = index.z;

        newChunk.setDirection(direction);

        chunkList.Add(newChunk);

        // The chunk this one grew from is already in chunkList, so the checkpoint search rejects
        // the side facing back toward it.
        if (newChunk.isCrossroad)
        {
           addCheckpoint(newChunk);
        }

        //generate our navigation plane
        GameObject nmplane = Instantiate(nmplanePrefab);
        nmplane.transform.parent = newChunk.transform;
        // The navigation plane sits half a unit below the chunk origin and, as a child, is
        // destroyed along with the chunk.
        nmplane.transform.localPosition = new Vector3(0, -0.5f, 0);
        NavMeshCreator.buildNavMesh(nmplane, 1.2f);
        Vector3 center = newChunk.transform.position;
        // NPCs spawn across the chunk's whole square, its centre ±chunkdistance/2. The z bounds go
        // into the spawner's parameters named minY and maxY.
        npcSpawner.spawnNPCSOnChunk(center.x - chunkdistance / 2, center.z - chunkdistance / 2, center.x + chunkdistance / 2, center.z + chunkdistance / 2);

        return newChunk;

    }

    /// <summary>
    /// Places one checkpoint 20 units from the crossroad centre, which stays inside a 50-unit
    /// chunk. It goes on a random side that has a street and whose neighbouring cell is empty.
    /// Sides are drawn with repeats, and after 200 draws without a match the crossroad gets no
    /// checkpoint.
    /// </summary>
    void addCheckpoint(Chunk crossroad)
    {
        float checkpointdistance = 20.0f; //distance of the checkpoint from the chunks center

        bool found = true;
        int safetyCount = 0;


        Index2D newChunkID;

        while(found)
        {
            Vector3 cpLocation = crossroad.transform.position;

            // Integer Range excludes 4, so this draws one of the enum values 0 to 3.
            Chunk.direction cpDir = (Chunk.direction)UnityEngine.Random.Range(0, 4);
            newChunkID = crossroad.ID;

            switch (cpDir)
            {
                case Chunk.direction.NORTH:
                    cpLocation += new Vector3(0, 0, checkpointdistance);
                    newChunkID.z += 1;
                    break;
                case Chunk.direction.EAST:
                    cpLocation += new Vector3(checkpointdistance, 0, 0);
                    newChunkID.x += 1;
                    break;
                case Chunk.direction.SOUTH:
                    cpLocation += new Vector3(0, 0, -checkpointdistance);
                    newChunkID.z -= 1;
                    break;
                case Chunk.direction.WEST:
                    cpLocation += new Vector3(-checkpointdistance, 0, 0);
                    newChunkID.x -= 1;
                    break;
            }

            Debug.Log("dir: " + cpDir);
            Debug.Log("pos: " + cpLocation);
            Debug.Log("id: " + newChunkID);
            Debug.Log("chunk: " + getChunkByID(newChunkID));
            Debug.Log("isStreet: " + crossroad.isStreet(cpDir));
            if (getChunkByID(newChunkID) == null && crossroad.isStreet(cpDir))
            {
                GameObject newCp = Instantiate(Checkpoint);
                newCp.transform.position = cpLocation;
                newCp.transform.parent = crossroad.transform; //The checkpoint is removed together with its parent 
                found = false;
            }
            safetyCount++;
            if (safetyCount >= 200)
            {
                found = false; //Do not search a direction without a street for too long.
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        Index2D car_id = getCarChunk();
        if (car_id.x != currentChunk.ID.x || car_id.z != currentChunk.ID.z)
        {
            onChunkchange(car_id);
        }
    }

    //this method handel the chunk change
    private void onChunkchange(Index2D id)
    {
        //save our old Chunk and update our informations
        Chunk oldchunk = currentChunk;
        // The chunk the car just left is kept alongside the new one and all others are destroyed
        // below. The loop walks backwards so that removals do not shift entries still to be
        // visited.
        currentChunk = getChunkByID(id);

        //clean up other old chunks

        for (int x = chunkList.Count - 1; x >= 0; x--)
        {
            Chunk c = chunkList[x];
            if (c != oldchunk && c != currentChunk)
            {
                chunkList.Remove(c);
                Destroy(c.gameObject);
            }
        }

        //we can create a new chunk in this case
        createAdjacentChunks();
    }

    /// <summary>
    /// Range(0, 2) yields 0 or 1, so true and false are equally likely.
    /// </summary>
    public static bool getRandomBool()
    {
        if (Random.Range(0, 2) == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Right after a crossroad a street is always requested; otherwise getting a crossroad is a
    /// coin flip.
    /// </summary>
    public static bool getNextCrossroadBool(bool cr) {
        if (!cr) {
            return getRandomBool();
        }
        return false;
    }


    /// <summary>
    /// For each of the four sides where the current chunk has a street and the neighbouring index
    /// has no chunk yet, creates a chunk facing that side.
    /// </summary>
    public void createAdjacentChunks()
    {
        //north
        Index2D LookForChunk = currentChunk.ID;
        LookForChunk.z += 1;
        Chunk.direction dir = Chunk.direction.NORTH;
        if(getChunkByID(LookForChunk) == null && currentChunk.isStreet(dir))
        {
            createChunk(dir, LookForChunk, getNextCrossroadBool(currentChunk.isCrossroad));
        }

        //east
        LookForChunk = currentChunk.ID;
        LookForChunk.x += 1;
        dir = Chunk.direction.EAST;
        if (getChunkByID(LookForChunk) == null && currentChunk.isStreet(dir))
        {
            createChunk(dir, LookForChunk, getNextCrossroadBool(currentChunk.isCrossroad));
        }

        //south
        LookForChunk = currentChunk.ID;
        LookForChunk.z -= 1;
        dir = Chunk.direction.SOUTH;
        if (getChunkByID(LookForChunk) == null && currentChunk.isStreet(dir))
        {
            createChunk(dir, LookForChunk, getNextCrossroadBool(currentChunk.isCrossroad));
        }

        //west
        LookForChunk = currentChunk.ID;
        LookForChunk.x -= 1;
        dir = Chunk.direction.WEST;
        if (getChunkByID(LookForChunk) == null && currentChunk.isStreet(dir))
        {
            createChunk(dir, LookForChunk, getNextCrossroadBool(currentChunk.isCrossroad));
        }

    }

    //return our current car chunk id
    private Index2D getCarChunk()
    {

        // Cells are centred on multiples of chunkdistance, so the half-chunk offset makes cell i
        // cover [i·d − d/2, i·d + d/2). With d = 50, x = 24.9 gives 0, x = 25 gives 1 and x =
        // −25.1 gives −1.
        int chunk_x = (int)System.Math.Floor((car.transform.position.x + chunkdistance / 2) / chunkdistance);
        int chunk_z = (int)System.Math.Floor((car.transform.position.z + chunkdistance / 2) / chunkdistance);

        return new Index2D(chunk_x, chunk_z);
    }

    private Chunk getNewRandomStreetChunk()
    {
        // Each prefab list needs at least one entry; the shared rnd picks an entry uniformly.
        return StreetChunks[rnd.Next(StreetChunks.Count)];
    }

    private Chunk getChunkByID(Index2D id)
    {
        if (chunkList.Count == 0)
            return null;
            foreach(Chunk chunk in chunkList)
        {
            if (chunk.ID == id)
                return chunk;
        }
        return null;
    }

    private Chunk getNewRandomCrossRoadChunk()
    {
        return CrossRoadChunks[rnd.Next(CrossRoadChunks.Count)];
    }
}
