using UnityEngine;
using UnityEngine.AI;

public class NPCSpawner : MonoBehaviour
{
    
    public NPCSpawner()
    {
        
    }

    public void spawnNPCSOnChunk(float minX, float minY, float maxX, float max)
    {
        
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
