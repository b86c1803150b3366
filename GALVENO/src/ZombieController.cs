/*
 * Moves a zombie toward negative z at speed units per second while its health is above zero, using
 * Rigidbody.MovePosition when a Rigidbody is attached and otherwise setting the transform
 * directly.
 */
using UnityEngine;

public class ZombieController : MonoBehaviour
{
    public float health;
    public float totalHealth;
    public float speed;
    Rigidbody rb;
    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }
    void Update()
    {
        if (health <= 0)
            return;
        Vector3 newPos = transform.position + speed * new Vector3(0, 0, -1) * Time.deltaTime;
        if (rb != null)
        {
            rb.MovePosition(newPos);
        }
        else
        {
            transform.position = newPos;
        }
    }
}
