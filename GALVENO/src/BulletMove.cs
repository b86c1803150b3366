using System;
using UnityEngine;

/// <summary>
/// Pooled bullet that moves along +Z. Unity does not call MyFixedUpdate on its own; something else
/// must call it every step.
/// </summary>
public class BulletMove : MonoBehaviour {

    public GameObject folder;
    public GameObject[] bloodSplash;
    float timeAlive = 0;
    /// <summary>
    /// 90 units per second along +Z.
    /// </summary>
    float bulletSpeed = 9 * 10;
    Vector3 lastPos = Vector3.zero;

    /// <summary>
    /// Call this when the bullet is reused from BulletPool. Setting lastPos to zero makes the first
    /// sweep start fresh instead of from the old position.
    /// </summary>
    public void initInPool()
    {
        timeAlive = 0;
        lastPos = Vector3.zero;
    }

	// Use this for initialization
	void Start () 
    {
	}
	
	public void MyFixedUpdate ()
    {
        transform.position += new Vector3(0, 0, bulletSpeed * Time.deltaTime);
        checkBulletCollisions();

        timeAlive += Time.deltaTime;

        // Bullets expire after 3 seconds, which at 90 units/s is about 270 units of travel.
        if (timeAlive > 3)
        {
            BulletPool.freeBullet(gameObject);
        }
    }


    private void checkBulletCollisions()
    {
        // Vector3.zero means there is no previous position, so the first frame sweeps from 4 units
        // behind the bullet.
        if (lastPos == Vector3.zero)
        {
            lastPos = transform.position - new Vector3(0, 0, 4);
        }

        Debug.DrawLine(transform.position, lastPos, Color.white);

        RaycastHit hit;
        Vector3 direction = transform.position - lastPos;
        float distance = direction.magnitude;

        // The ray runs from the previous position to the current one, so a fast bullet cannot pass
        // through a zombie between steps.
        Ray ray = new Ray(lastPos, direction);
        // NameToLayer returns a layer index, which is shifted into a one-bit mask for the raycast.
        int layermask = LayerMask.NameToLayer("EnemyLayer");
        bool didCast = Physics.Raycast(ray, out hit, distance, 1 << layermask);

        if (didCast)
        {
            if (hit.collider.CompareTag("Enemy"))
            {
                float dmg = g.progress.getDamage();
                bool destroyed = hitEnemy(hit.collider, dmg);

                int count = 1;

                for (int i = 0; i < count; i++)
                {
                    addBlood(hit.collider.transform.position);
                }
            }
        }

        lastPos = transform.position;
    }

    private void addBlood(Vector3 pos)
    {
        pos.y += 1.3f;
        int index = UnityEngine.Random.Range(0, bloodSplash.Length);

        GameObject blood = Instantiate(bloodSplash[index], pos, Quaternion.identity);
        blood.transform.parent = g.fxFolder.transform;
    }


    /// <summary>
    /// The bullet goes back to the pool first, so it is freed even when the zombie survives.
    /// Returns true when this hit brings health to zero or below.
    /// </summary>
    private bool hitEnemy(Collider other, float damage)
    {
        BulletPool.freeBullet(gameObject);

        ZombieController zombie = other.GetComponent<ZombieController>();
        // The hit collider's object must carry a ZombieController; otherwise this throws.
        // A zombie already killed in this step, before its collider goes, scores no second time.
        if (zombie.health <= 0)
            return false;
        zombie.health -= damage;

        if (zombie.health > 0)
        {
            return false;
        }          

        Animator animator = other.GetComponentInChildren<Animator>();

        if (animator != null)
        {
            animator.SetTrigger("die");
            // Only the Collider component is destroyed. The death animation keeps playing, but
            // later rays no longer hit this zombie.
            Destroy(other);

            // The sound and score are only given when an Animator is found.
            AudioSource.PlayClipAtPoint(g.inst.zombieSound[Snippets.cpp.randBetween(0, 4)], g.playerPosition);
            // Score per kill is 25 + startWave/2 in integer division; startWave 9 gives 29.
            g.score += 25 + (g.startWave / 2);
        }   
        
        return true;
    }

}
