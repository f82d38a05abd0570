/*
 * Spins the object about its local axes at rot degrees per second.
 */
using UnityEngine;

public class RotateLamp : MonoBehaviour
{
    public Vector3 rot;

    void Update()
    {
        transform.Rotate(rot * Time.deltaTime, Space.Self);
    }
}
