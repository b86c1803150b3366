/*
 * Runs the zombie waves. Each wave gets a time-sorted schedule of spawns with random health and
 * speed, and zombies appear ahead of the player from it; those the player passes are removed and
 * count as missed if still alive. Once the schedule is used up and no listed zombie is alive,
 * timed states show the result and lives, fade one life per miss and subtract them. The manager
 * then starts the next wave, or ends the game by recording best score and furthest wave in
 * g.progress and loading GainXpMenu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene objects for the between-wave display; livePos1 and livePos2 bound the row of life icons.
/// </summary>
[System.Serializable]
public class WaveMenuData
{
    public Camera rtCamera;
    public Text waveCompleteText;
    public Text nextWaveText;
    public Text zombiesMissed;
    public Text gameOverText;
    public GameObject livePrefab;
    public GameObject livesFolder;
    public GameObject blackRectangle;
    public GameObject livePos1;
    public GameObject livePos2;
}

public class _WaveManager : MonoBehaviour
{
    public WaveMenuData waveMenuData;
public float zombieDisappearDistance;
    public PlayerMovement player;
    public List<GameObject> livesDisplayed = new List<GameObject>();


    public PlayerFire playerFire;
    public GameObject[] zombiePrefabs;
    private List<ZombieSpawnData> spawnData;

    /// <summary>
    /// Spawns alternate between the two halves of this x range, split at its midpoint, which is
    /// -3.5 with these defaults.
    /// </summary>
    public float roadX1 = -6.5f;
    public float roadX2 = -0.5f;
    public float zombieSpawnDistance = 35;

    private int zombiesPerWave = 25;
    private float timePerWave = 20;

    private float currentTime;
    private int currentSpawnIndex;
    class ZombieData
    {
        public GameObject zombie;
        public ZombieController zombieController;
    }
    private List<ZombieData> zombieList = new List<ZombieData>();

    /// <summary>
    /// Running while zombies are in play; Waiting1 to Waiting4 step through the end-of-wave
    /// screens, Waiting5 shows the next wave's title, and GameOver waits before leaving.
    /// </summary>
    enum WaveState
    {
        Running,
        Waiting1,
        Waiting2,
        Waiting3,
        Waiting4,
        Waiting5,
        GameOver,
    }
    private WaveState waveState;

    class ZombieSpawnData
    {
        public float time;
        public float health;
        public float speed;
        public int type;
    }
    bool quickMode;
    void Awake()
    {   g.score = 0;
        spawnData = new List<ZombieSpawnData>();
        waveState = WaveState.Waiting2;
        currentTime = 3;
        nWave = g.startWave;
        startWave();
        // The title stays up for 2 s before Running; manageGameLogic ignores waveState, so zombies
        // can already spawn meanwhile. nWave is zero-based, hence the + 1.
        waveState = WaveState.Waiting5;
        waveMenuData.nextWaveText.text = string.Format(g.t("WAVE {0}"), nWave + 1);
        waveMenuData.nextWaveText.gameObject.SetActive(true);
        currentLives = g.progress.getStartingLives();
        timeToNextState = 2;

        TrackerManager.trackEvent("soz_start", nWave.ToString());
    }
    float timeToNextState;
    int nWave;
    int nMissedZombies;

    int currentLives;

    void calculateWaveData()
    {
        // E.g. nWave 4: 15 + 8 = 23 zombies, unchanged at EnemyCount level 0 and cut to (int)11.5
        // = 11 at level 10; 19 s of spawning; health 1.6 to 2.6; speed 1.5 to 2.0 before halving.
        zombiesPerWave = 15 + nWave * 2;
        if (zombiesPerWave > 100)
        {
            zombiesPerWave = 100;
        }
        zombiesPerWave = (int)(zombiesPerWave * g.progress.getReduceEnemyCount());

        // Loses a quarter second per wave, reaching the 10 s floor at nWave 40.
        timePerWave = 20.0f - nWave * 0.25f;
        if (timePerWave < 10)
        {
            timePerWave = 10;
        }

        zombieMinHealth = 1 + 0.15f * nWave;
        zombieMaxHealth = 1 + 0.40f * nWave;

        zombieMinSpeed = 1 + nWave * 0.125f;
        zombieMaxSpeed = 1 + nWave * 0.25f;

        // Both caps apply before the halving below, so the fastest zombies move 1.1 to 1.75 units
        // per second.
        if (zombieMinSpeed > 2.2)
        {
            zombieMinSpeed = 2.2f;
        }
        if (zombieMaxSpeed > 3.5)
        {
            zombieMaxSpeed = 3.5f;
        }

        //temporal rebaixar
        zombieMinSpeed *= 0.5f;
        zombieMaxSpeed *= 0.5f;

        minAliveZombies = 2 + (int)(nWave * 0.34f) ;
        if (minAliveZombies > 6)
        {
            minAliveZombies = 6;
        }

    }
    float zombieMinHealth;
    float zombieMaxHealth;
    float zombieMinSpeed;
    float zombieMaxSpeed;
    int minAliveZombies;

    void startWave()
    {
        spawnData.Clear();
        calculateWaveData();

        // Each zombie gets a uniform random time within timePerWave, plus health and speed within
        // the wave's ranges; sorting by time lets manageGameLogic consume the list in order from
        // currentSpawnIndex.
        for (int i = 0; i < this.zombiesPerWave; i++)
        {
            ZombieSpawnData z = new ZombieSpawnData();
            z.time = Random.Range(0, timePerWave);
            z.health = Random.Range(zombieMinHealth, zombieMaxHealth);
            z.speed = Random.Range(zombieMinSpeed, zombieMaxSpeed);
            spawnData.Add(z);
        }
        spawnData.Sort((p1, p2) => p1.time.CompareTo(p2.time));

        currentTime = 0;
        currentSpawnIndex = 0;
        nMissedZombies = 0;
        playerFire.enableFire(true);

        quickMode = false;
    }



    // Update is called once per frame
    void Update()
    {
        currentTime += Time.deltaTime;
        timeToNextState -= Time.deltaTime;
        manageGameLogic();
        manageWaveLogic();
    }

    void manageGameLogic()
    {
        // Dead zombies stay in zombieList until they pass the removal line, so only health above
        // zero counts.
        int alive = 0;
        for (int i = 0; i < zombieList.Count; i++)
        {
            if (zombieList[i].zombieController.health > 0)
                alive++;
        }
        // During the first wave, until three zombies have spawned, alive is forced to 2; this
        // turns off the top-up rule below, so those zombies wait for their scheduled times.
        if(currentSpawnIndex < 3 && nWave == 0)
        {
            alive = 2;
        }
        //spawn new zombies
        for (int i = currentSpawnIndex; i < spawnData.Count; i++)
        {
            if (alive > 11)
                break;
            // An entry spawns once its time has passed, or early while fewer than two are alive.
            // Since times are sorted and alive only grows, once an entry is skipped no later one
            // qualifies, so spawns always take consecutive entries from currentSpawnIndex.
            if (spawnData[i].time < currentTime || alive < 2)
            {
                spawnZombie(spawnData[i]);
                currentSpawnIndex++;
                alive++;
            }
        }

        //delete old zombies
        for (int i = zombieList.Count - 1; i >= 0; i--)
        {
            if (zombieList[i].zombie.transform.position.z < player.transform.position.z + zombieDisappearDistance)
            {
                if (zombieList[i].zombieController.health > 0)
                {
                    nMissedZombies++;
                }
                Destroy(zombieList[i].zombie);
                zombieList.RemoveAt(i);
            }
        }
    }

    void manageWaveLogic()
    {
        if(waveState == WaveState.Waiting5)
        {
            if (timeToNextState <= 0)
            {
                waveMenuData.nextWaveText.gameObject.SetActive(false);
                waveState = WaveState.Running;
            }
        }
        // The end-of-wave chain starts only after every scheduled zombie has spawned and none left
        // in zombieList is alive.
        if (currentSpawnIndex != spawnData.Count)
            return;
        bool allZombiesDead = true;
        for (int i = 0; i < zombieList.Count; i++)
        {
            if (zombieList[i].zombieController.health > 0)
            {
                allZombiesDead = false;
            }
        }
        if (!allZombiesDead)
            return;


        // All states are tested in sequence within one call, but each transition sets a positive
        // timer, so the next state acts in a later frame: after 1 s, 1 s, 1.5 s and 3 s.
        if (waveState == WaveState.Running)
        {
            timeToNextState = 1.0f;
            if (quickMode)
            {
                timeToNextState = 0.1f;
            }
            waveState = WaveState.Waiting1;
            waveMenuData.waveCompleteText.gameObject.SetActive(true);
            playerFire.enableFire(false);
        }
        if (waveState == WaveState.Waiting1)
        {

            if (timeToNextState <= 0)
            {
                timeToNextState = 1.0f;
                if (quickMode)
                {
                    timeToNextState = 0.1f;
                }
                waveState = WaveState.Waiting2;

                if (nMissedZombies == 0)
                {
                    // A wave without misses adds 100 + 50 * nWave, e.g. 300 on nWave 4.
                    waveMenuData.zombiesMissed.text = string.Format(g.t("PERFECT WAVE! BONUS +{0}"), 100 + nWave * 50);
                    g.score += 100 + nWave * 50;
                }
                else
                {
                    waveMenuData.zombiesMissed.text = string.Format(g.t("ZOMBIES MISSED: {0}"), nMissedZombies);
                }

                waveMenuData.zombiesMissed.gameObject.SetActive(true);


            }
        }
        if (waveState == WaveState.Waiting2)
        {

            if (timeToNextState <= 0)
            {
                timeToNextState = 1.5f;
                if (quickMode)
                {
                    timeToNextState = 0.1f;
                }
                waveState = WaveState.Waiting3;
                showLives();
            }
        }
        if (waveState == WaveState.Waiting3)
        {

            if (timeToNextState <= 0)
            {
                waveState = WaveState.Waiting4;
                timeToNextState = 3;
                if (quickMode)
                {
                    timeToNextState = 0.1f;
                }
                fadeOutLives();
            }
        }
        if (waveState == WaveState.Waiting4)
        {
            if (timeToNextState <= 0)
            {
                waveMenuData.waveCompleteText.gameObject.SetActive(false);
                waveMenuData.zombiesMissed.gameObject.SetActive(false);

                hideLives();

                // Each miss costs one life: 5 lives and 3 misses leave 2 and the next wave starts,
                // while 5 or more misses end the game.
                currentLives -= nMissedZombies;
                if (currentLives <= 0)
                {
                    waveState = WaveState.GameOver;
                    player.die();
                    timeToNextState = 2;
                    waveMenuData.gameOverText.gameObject.SetActive(true);

                }
                else
                {
                    waveState = WaveState.Waiting5;
                    timeToNextState = 2;
                    nWave++;
                    waveMenuData.nextWaveText.text = string.Format(g.t("WAVE {0}"), nWave + 1);
                    waveMenuData.nextWaveText.gameObject.SetActive(true);
                    startWave();
                }
                if (quickMode)
                {
                    timeToNextState = 0.1f;
                }
            }
        }
        if (waveState == WaveState.GameOver)
        {
            if (timeToNextState <= 0)
            {
                if(g.score > g.progress.bestScore)
                {
                    g.progress.bestScore = g.score;
                }
                if (g.progress.maxWaveReached < nWave + 1)
                {
                    g.progress.maxWaveReached = nWave+1;
                }

                TrackerManager.trackEvent("soz_gameover", nWave.ToString());

                SceneManager.LoadScene("GainXpMenu");
                g.inst.playMenuMusic();
            }
        }
    }

    void showLives()
    {
        // This clears the icons hideLives destroyed. Each new icon shifts in x by d/2 + d*i from
        // where it is created, centring it in one of equal slots; a span of 10 with 5 lives gives
        // 1, 3, 5, 7 and 9.
        livesDisplayed.Clear();

        waveMenuData.rtCamera.gameObject.SetActive(true);
        waveMenuData.blackRectangle.gameObject.SetActive(true);
        Vector3 min = waveMenuData.livePos1.transform.position;
        Vector3 max = waveMenuData.livePos2.transform.position;
        float d = (max.x - min.x) / currentLives;
        for (int i = 0; i < currentLives; i++)
        {
            GameObject f = Instantiate(waveMenuData.livePrefab, waveMenuData.livesFolder.transform);
            f.transform.position += new Vector3(d / 2 + d * i, 0);
            livesDisplayed.Add(f);
        }
    }

    void hideLives()
    {
        waveMenuData.rtCamera.gameObject.SetActive(false);
        waveMenuData.blackRectangle.gameObject.SetActive(false);
        foreach (GameObject go in livesDisplayed)
        {
            Destroy(go);
        }
    }

    void fadeOutLives()
    {
        // Fades one icon per miss from the end of the list, stopping if misses outnumber icons;
        // icons without FadeOutImage are skipped.
        for (int i = 0; i < nMissedZombies; i++)
        {
            int ii = livesDisplayed.Count - 1 - i;
            if (ii < 0)
                break;
            FadeOutImage foo = livesDisplayed[ii].GetComponent<FadeOutImage>();
            if (foo != null)
            {
                foo.fadeOut();
            }
        }
    }


    void spawnZombie(ZombieSpawnData sData)
    {
        float x;
        // Parity of currentSpawnIndex is read before the caller increments it: with default
        // bounds, even entries land in x -6.5 to -3.5 and odd ones in -3.5 to -0.5. The zombie
        // always uses the first prefab, and totalHealth keeps its starting health.
        if (currentSpawnIndex % 2 == 0)
        {
            x = Random.Range(roadX1, (roadX1 + roadX2) / 2);
        }
        else
        {
            x = Random.Range((roadX1 + roadX2) / 2, roadX2);
        }
        float z = player.transform.position.z + zombieSpawnDistance;

        Vector3 v = new Vector3(x, 0.2f, z);
        GameObject go = Instantiate(zombiePrefabs[0], v, Quaternion.identity);
        ZombieController con = go.GetComponent<ZombieController>();
        con.health = sData.health;
        con.totalHealth = sData.health;
        con.speed = sData.speed;

        ZombieData zd = new ZombieData();
        zd.zombie = go;
        zd.zombieController = con;
        zombieList.Add(zd);

    }

}
