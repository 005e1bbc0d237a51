using UnityEngine;

public class Wiper : MonoBehaviour
{
    public GameObject wiper;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
