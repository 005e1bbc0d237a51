/*
 * Adds one passed tile to the game manager when a Player-tagged collider enters this trigger, then
 * removes the checkpoint.
 */
using UnityEngine;

public class CheckpointCounter : MonoBehaviour
{
    public CheckpointCounter() //Konstruktor
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameManager.instance.increaseTilesPassed();
            Destroy(this.gameObject);
        }

    }

}
