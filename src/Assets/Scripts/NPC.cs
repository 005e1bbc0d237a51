/*
 * Makes an NPC car wander near its spawn point. createAt records the start, picks a target within
 * 15 units of it and hands that target to NPCarNavigation. After each wait, Update picks a fresh
 * target around the same start.
 */
using UnityEngine;

public class NPC : MonoBehaviour
{
    private int targetFollowSec;
    private float lastTFChange;

    private Vector3 targetPosition;
    private Vector3 startPosition;

    private static int minTargetFollowSec = 5;
    private static int maxTargetFollowSec = 10;

    public void createAt(Transform position)
    {
        startPosition = position.position;
        lastTFChange = Time.time;
        // The first target is followed for the full maximum of 10 seconds.
        targetFollowSec = maxTargetFollowSec;
        targetPosition = startPosition + Random.insideUnitSphere * 15;
        GetComponent<NPCarNavigation>().setNavAgentAndPosition(targetPosition);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        float timeSinceLastTargetChange = Time.time - lastTFChange;

        System.Random r = new System.Random();

        if(timeSinceLastTargetChange > targetFollowSec)
        {
            lastTFChange = Time.time;
            // The +1 is needed because the upper bound of Next is exclusive, so later waits are 5
            // to 10 whole seconds.
            targetFollowSec = r.Next(minTargetFollowSec, maxTargetFollowSec + 1);
            targetPosition = startPosition + Random.insideUnitSphere * 15;
            GetComponent<NPCarNavigation>().setDestination(targetPosition);
        }
    }
}
