/*
 * Removes its game object 0.6 seconds after the object starts.
 */
using UnityEngine;

public class ChangeHpPos : MonoBehaviour
{
    private float _y = 0;

    void Start()
    {
        Destroy(gameObject, 0.6f);
    }

    void Update()
    {
    }
}
