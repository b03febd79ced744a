/*
 * Holds a round duration value; Awake does nothing.
 */
using UnityEngine;

public class DifficultyManager : MonoBehaviour
{
    public int RoundDuration;

    private void Awake()
    {

    }

}
