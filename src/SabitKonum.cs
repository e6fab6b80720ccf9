/*
 * Pins the object at world position sabitKonum, reapplied every frame.
 */
using UnityEngine;

public class SabitKonum : MonoBehaviour
{
    public Vector3 sabitKonum = Vector3.zero;
    void Update()
    {
        transform.position = sabitKonum;
    }
}
