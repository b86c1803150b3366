/*
 * While firing is enabled, fires pooled bullets from the object's position plus spawnOffset at a
 * fixed interval, playing the attached clip with each shot.
 */
using UnityEngine;

public class PlayerFire : MonoBehaviour
{
    public Vector3 spawnOffset;
    public float bulletTimeToLive = 3.0f;

    float timeCount;
    float fireRate;

    bool fireEnabled;
    AudioSource _audio;

    void Awake()
    {
        // Read once in Awake, so a later change to the fire-rate value takes effect only when this
        // object is created again.
        fireRate = g.progress.getFireRate();
        _audio = GetComponent<AudioSource>();
    }

    public void enableFire(bool enable)
    {
        fireEnabled = enable;
    }

    void FixedUpdate()
    {
        if (!fireEnabled)
        {
            return;
        }

        timeCount += Time.deltaTime;

        // fireRate is the number of seconds between shots; any time beyond it is dropped when
        // timeCount resets to 0.
        if (timeCount > fireRate)
        {
            GameObject bullet = BulletPool.getBullet();
            bullet.transform.position = transform.position + spawnOffset;
            bullet.transform.rotation = Quaternion.identity;
            timeCount = 0;
            AudioSource.PlayClipAtPoint(_audio.clip, transform.position, 0.95f);
        }
    }
}
