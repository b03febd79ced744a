/*
 * Walks a kid toward a bus and destroys it on contact. GoToBus sets the target, Update moves the
 * kid and sets the Walk animation flag, and a Bus-tagged trigger updates the shared GameVariables
 * counts.
 */
using UnityEngine;

public class KidScript : MonoBehaviour
{
    public float moveSpeed;
    public ParticleSystem puffParticle;

    private int myIndex;

    public bool moveToBus = false;
    Transform busTransform;

    Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (moveToBus)
        {
            // Each frame covers a fixed fraction of the remaining distance, so the kid slows as it
            // nears the bus. For example, moveSpeed 5 at 60 fps gives 0.0167 / 10 × 5 ≈ 0.008,
            // about 0.8% of the gap.
            Vector3 target = Vector3.Lerp(transform.position, busTransform.position, Time.deltaTime / 10.0f * moveSpeed);
            transform.LookAt(busTransform.position);

            anim.SetBool("Walk", true);


            transform.position = target;
        }
        else
        {
            anim.SetBool("Walk", false);
        }
    }

    public void GoToBus(Transform _busTransform, int _myIndex)
    {
        myIndex = _myIndex;

        busTransform = _busTransform;

        moveToBus = true;
    }

    public void GetPickedUp()
    {
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider col)
    {
        // Only Bus-tagged colliders count; any other trigger contact is ignored.
        if (col.gameObject.tag == "Bus")
        {
            GameVariables.KidsHit++;
            GameVariables.KidsLeft--;

            Debug.Log("kid left - 1");

            Instantiate(puffParticle, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
    }
}
