using UnityEngine;

//This belongs on every seperate game piece
public class DestroySelf : MonoBehaviour
{
    public float despawnTime;

    private void Start()
    {
        // The timer starts on the first frame. A despawnTime of 0 removes the piece at the end of
        // that frame.
        Destroy(gameObject, despawnTime);
    }
}
