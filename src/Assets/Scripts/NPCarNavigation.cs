/*
 * Gives a car a NavMeshAgent at runtime and sends it toward a world position.
 */
using UnityEngine;
using UnityEngine.AI;

public class NPCarNavigation : MonoBehaviour
{
    private bool isOppositeDirection;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void setNavAgentAndPosition(Vector3 targetPosition)
    {
        this.gameObject.AddComponent<NavMeshAgent>();
        setDestination(targetPosition);
    }

    public void setDestination(Vector3 targetPos)
    {
        // Needs the agent from setNavAgentAndPosition, so call that first.
        NavMeshAgent agent = GetComponent<NavMeshAgent>();
        agent.SetDestination(targetPos);
    }
}
