/*
 * Keeps a fixed pool of 50 bullet objects, created hidden under bulletFolder in Awake, and hands
 * them out instead of instantiating new ones. getBullet claims the first unused slot, resets it
 * with initInPool and shows it; freeBullet finds the slot by object reference, marks it unused and
 * hides it. FixedUpdate moves only in-use bullets through their MyFixedUpdate. The slots are
 * static, so the static calls need an Awake to have run.
 */
using UnityEngine;

public class BulletPool : MonoBehaviour
{
    public GameObject bulletPrefab;
    public Transform bulletFolder;

    public static BulletPool instance;
    class PoolData
    {
        public bool used;
        public GameObject obj;
        public BulletMove bulletMove;
    }
    static int PoolSize = 50;
    static PoolData[] bullet;

    public void Awake()
    {
        // A later pool's Awake returns here, leaving the first instance and its slots in place.
        if (instance != null)
            return;
        instance = this;
        bullet = new PoolData[PoolSize];
        for (int i = 0; i < PoolSize; i++)
        {
            bullet[i] = new PoolData();
            bullet[i].used = false;
            bullet[i].obj = Instantiate(bulletPrefab);
            bullet[i].obj.SetActive(false);
            bullet[i].obj.transform.parent = bulletFolder;
            bullet[i].bulletMove = bullet[i].obj.GetComponent<BulletMove>();
        }
    }

    public void FixedUpdate()
    {
        if (bullet == null)
            return;
        for (int i = 0; i < PoolSize; i++)
        {
            if(bullet[i].used)
            {
                bullet[i].bulletMove.MyFixedUpdate();
            }
        }
    }

    public static GameObject getBullet()
    {
        for (int i = 0; i < PoolSize; i++)
        {
            if (!bullet[i].used)
            {
                bullet[i].bulletMove.initInPool();
                bullet[i].used = true;
                bullet[i].obj.SetActive(true);

                return bullet[i].obj;
            }
        }
        // Null when all 50 slots are in use.
        return null;
    }
    public static void freeBullet(GameObject _bullet)
    {
        for (int i = 0; i < PoolSize; i++)
        {
            if (bullet[i].obj == _bullet)
            {
                bullet[i].used = false;
                bullet[i].obj.SetActive(false);
                return ;
            }
        }
    }

}
