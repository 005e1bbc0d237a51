/*
 * Fills a rectangle of the ground plane with NPC cars, called by LevelGenerator once for each new
 * chunk.
 */
using UnityEngine;
using UnityEngine.AI;

public class NPCSpawner : MonoBehaviour
{
    public GameObject npcPrefab;
    private const int npcsPerChunk = 2;
    public NPCSpawner()
    {
        
    }

    public void spawnNPCSOnChunk(float minX, float minY, float maxX, float maxY)
    {
        for (int i = 0; i < npcsPerChunk; i++)
        {
            // Each car is unrotated and placed at height 0 with random x and z inside the bounds,
            // using the Y-named bounds as z. createAt then starts its wandering from the spot
            // where it landed.
            GameObject npcCar = Instantiate(npcPrefab, new Vector3(Random.Range(minX, maxX), 0, Random.Range(minY, maxY)), Quaternion.identity);
            npcCar.GetComponent<NPC>().createAt(npcCar.transform);
        }
    }


    void Start()
    {
        
    }

    private void setNavAgentAndPosition(Vector3 targetPosition)
    {
        this.gameObject.AddComponent<NavMeshAgent>();
        setDestination(targetPosition);
    }

    private void setDestination(Vector3 targetPos)
    {
        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        agent.SetDestination(targetPos);
    }

    // Update is called once per frame
    void Update()
    {

    }

}
