using UnityEngine;

/// <summary>
/// Runs the player forward along +z and steers it across the road, until die() is called.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    public float speed = 5;
    public float steerSpeed = 5;
    // The road runs x -6.5..-0.5, as in _WaveManager.
    public float minX = -6.5f;
    public float maxX = -0.5f;
    bool dead;

    void Update()
    {
        if (!dead)
        {
            Vector3 p = transform.position;
            float x = Mathf.Clamp(p.x + Input.GetAxis("Horizontal") * steerSpeed * Time.deltaTime, minX, maxX);
            transform.position = new Vector3(x, p.y, p.z + speed * Time.deltaTime);
        }
        // Sounds played elsewhere are placed at the player.
        g.playerPosition = transform.position;
    }

    public void die()
    {
        dead = true;
    }
}
