/*
 * Spawns a puff at its own position and destroys itself when touched by anything whose root is
 * tagged Bus or Debre.
 */
using UnityEngine;

public class SoftCollision : MonoBehaviour
{
    public GameObject particlePuff;

    private void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.transform.root.tag == "Bus" || collision.gameObject.transform.root.tag == "Debre")
        {
            Instantiate(particlePuff, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
