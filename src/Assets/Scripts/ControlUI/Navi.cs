#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

public class Navi : MonoBehaviour
{
    public GameObject CheckpointPrefab;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
