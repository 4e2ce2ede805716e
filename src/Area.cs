/*
 * Destroys its own game object after the given delay in seconds.
 */
using UnityEngine;

public class Area : MonoBehaviour
{
    public void Unload(float delay)
    {
        Destroy(gameObject, delay);
    }
}
