/*
 * Spins the object by vec3 times speed degrees per second.
 */
using UnityEngine;

public class SceneWindmill : MonoBehaviour
{
    public float speed;
    public Vector3 vec3;
    void Start()
    {
    }
    void Update()
    {
        transform.Rotate(vec3 * Time.deltaTime * speed);
    }
}
