/*
 * Draws a red editor gizmo ray of length raylenght along forward when selected.
 */
using UnityEngine;

public class ShowMyForward : MonoBehaviour
{
    public float raylenght;
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawRay(transform.position, transform.forward * raylenght);
    }
}
