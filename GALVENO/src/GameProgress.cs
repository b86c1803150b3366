/*
 * Saved player progress: best score, xp, furthest wave and one level per PlayerAttribute, which
 * the getters turn into gameplay values. The getters read the shared g.progress, not the instance
 * they are called on.
 */
using UnityEngine;

public class GameProgress
{
    public int bestScore;
    public int[] attributeLevel = new int[4];
    public int xp;
    public int maxWaveReached;

    public GameProgress()
    {
    }
    public float getFireRate()
    {
        int level = g.progress.attributeLevel[(int)PlayerAttribute.FireRate];
        // Level 5 gives p = 0.5 and a 0.25 s interval; Mathf.Lerp clamps p, so levels above 10
        // stay at 0.1 s.
        float p = level / 10.0f;
        return Mathf.Lerp(0.4f, 0.1f, p);
    }
    public float getDamage()
    {
        int level = g.progress.attributeLevel[(int)PlayerAttribute.FirePower];
        return  1 + level * 1;
    }
    public float getReduceEnemyCount()
    {
        int level = g.progress.attributeLevel[(int)PlayerAttribute.EnemyCount];
        return 1.0f - level * 0.05f;
    }
    public int getStartingLives()
    {
        int level = g.progress.attributeLevel[(int)PlayerAttribute.MaxLives];
        return 5 + level;
    }

}

//FirePower 1dm per level
//ENEMY COUNT go from 50  zombies to 25 / 100%->50%
//FireRate = 0.4s a 0.1/0.4/5
//Lives = 5 to 15
