/*
 * Maps total experience to a level from 0 to 41 using 41 precomputed thresholds, and reports
 * whether the player has more levels than attribute points spent. Past the first two thresholds,
 * the gap between thresholds grows each level by 600, 1200, 2000 or 3200, depending on the level
 * band.
 */
using UnityEngine;

static class ExperienceManager
{
    const int MaxLevel = 41;
    static int[] expLevels;

    static ExperienceManager()
    {
        //this sequence should never change!
        expLevels = new int[MaxLevel];
        int a;
        int addition = 2000;
        int step = 500 + 2000;

        expLevels[0] = 250;
        expLevels[1] = 1500;
        // E.g. expLevels[2] = 2000, then step becomes 3100 so expLevels[3] = 5100, then 3700 so
        // expLevels[4] = 8800.
        for (a = 2; a < MaxLevel; a++)
        {
            expLevels[a] = addition;
            if (a < 10)
            {
                step += 600;
            }
            else if (a < 20)
            {
                step += 1200;
            }
            else if (a < 30)
            {
                step += 2000;
            }
            else
            {
                step += 3200;
            }
            addition += step;
        }
    }

    public static int getExp()
    {
        return g.progress.xp;
    }

    public static int getCurrentLevel(int experience = -1)
    {
        if (experience == -1)
        {
            experience = getExp();
        }
        // The level is the index of the first threshold above experience: 1600 is not below 1500
        // but is below expLevels[2] = 2000, so it is level 2.
        for (int i = 0; i < MaxLevel; i++)
        {
            if (experience < expLevels[i])
                return i;
        }
        return MaxLevel;
    }
    public static void getInfoForLevel(int nLevel, out int minExp, out int maxExp)
    {
        // The top level (41) starts at the last threshold, with 2^30 as the open upper bound.
        if (nLevel > 40)
        {
            minExp = expLevels[40];
            maxExp = 1073741824;
            return;
        }
        if (nLevel == 0)
        {
            minExp = 0;
            maxExp = expLevels[0];
            return;
        }
        minExp = expLevels[nLevel - 1];
        maxExp = expLevels[nLevel];
    }


    public static bool needsLevelUp()
    {
        int totalLevel = 0;
        for (int i = 0; i < (int)PlayerAttribute.EnemyCount + 1; i++)
        {
            totalLevel += g.progress.attributeLevel[i];
        }

        int maxLevel = getCurrentLevel();

        if (maxLevel > totalLevel)
        {
            return true;
        }
        return false;
    }
}
