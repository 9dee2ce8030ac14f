/*
 * Removes only this component as soon as it starts; the GameObject stays.
 */
using UnityEngine;

public class H_PC_Only : MonoBehaviour
{
    private void Start()
    {
        Destroy(this);
    }
}
