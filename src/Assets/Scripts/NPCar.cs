using UnityEngine;

public class NPC : MonoBehaviour
{
    private static int targetFollowSec;
    private static float lastTFChange;

    private Vector3 targetPosition;

    private static int minTargetFollowSec;
    private static int maxTargetFollowSec;

    public void createAt(Transform position)
    {
        lastTFChange = Time.time;
        targetFollowSec = maxTargetFollowSec;
        targetPosition = Random.insideUnitSphere * 15;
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
            targetFollowSec = r.Next(minTargetFollowSec, maxTargetFollowSec + 1);
            targetPosition = Random.insideUnitSphere * 15;
        }
    }
}
