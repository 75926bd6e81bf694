/*
 * Destroys its own object _timeToDestroy seconds after start, by default 2.
 */
using UnityEngine;

public class destroyedTimer : MonoBehaviour {
    public float _timeToDestroy = 2.0f;
    void Start()
    {
        Destroy(this.gameObject, _timeToDestroy);
    }
}
