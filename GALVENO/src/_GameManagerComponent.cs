/*
 * Runs the game scene's scenery and score display. Awake makes sure the global g object exists,
 * then lays out four road sections, each sectionLength long and built from the first road,
 * sidewalk and surroundings prefabs. When the player passes the end of the current section, that
 * section's pieces jump four lengths ahead, so the same four sections recycle endlessly. Update
 * also refreshes the score text.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class _GameManagerComponent : MonoBehaviour
{
    public Transform scenarioFolder;
    public Text scoreText;
    public PlayerMovement player;
    public GameObject gui;
    public GameObject fxFolder;

    public GameObject[] sidewalkLeft;
    public GameObject[] sidewalkRight;
    public GameObject[] surroundings;
    public GameObject[] road;
    private SectionData[] sectionList;
    private int currentSection;

    public float sectionLength = 50;
    int lastScorePrinted=-1;

    void Awake()
    {
        g.selfInstantiate();
        gui.SetActive(true);

        sectionList = new SectionData[4];
        for (int i = 0; i < 4; i++)
        {
            sectionList[i] = new SectionData();
            instantiateSection(sectionList[i], i);
        }
        currentSection = 0;

        g.fxFolder = fxFolder;
    }
    void instantiateSection(SectionData sec, int i)
    {
        GameObject goo;

        // Section i starts at z = i * sectionLength; with the default 50 the four sections begin
        // at 0, 50, 100 and 150.
        Vector3 pos = new Vector3(0, 0, i * sectionLength);

        //Road
        goo = Instantiate(road[0], pos, Quaternion.identity);
        goo.transform.parent = scenarioFolder;
        sec.gameObjects[(int)Section.Road] = goo;

        //left walkside
        goo = Instantiate(sidewalkLeft[0], pos, Quaternion.identity);
        goo.transform.parent = scenarioFolder;
        sec.gameObjects[(int)Section.LeftWalkside] = goo;

        //right walkside
        goo = Instantiate(sidewalkRight[0], pos, Quaternion.identity);
        goo.transform.parent = scenarioFolder;
        sec.gameObjects[(int)Section.RightWalkside] = goo;

        //surroundings
        goo = Instantiate(surroundings[0], pos, Quaternion.identity);
        goo.transform.parent = scenarioFolder;
        sec.gameObjects[(int)Section.Surround] = goo;
    }

    void updateCurrentSection()
    {
        SectionData sec = sectionList[currentSection % 4];
        for (int i = 0; i < 4; i++)
        {
            // A jump of 4 * sectionLength (200 by default) places the section just passed right
            // after the farthest one: the section at 0 moves to 200.
            Vector3 move = new Vector3(0, 0, 4 * sectionLength);
            sec.gameObjects[i].transform.position = sec.gameObjects[i].transform.position + move;
        }
        currentSection++;
    }

    void updateScore()
    {
        if (lastScorePrinted != g.score)
        {
            scoreText.text = string.Format(g.t("SCORE: {0}"), g.score);
        }
    }
    void Start()
    {
        g.inst.playGameMusic();
    }
    void Update()
    {
        updateScore();

        // With sectionLength 50 this fires at z 50, 100, 150 and so on, recycling the section the
        // player has just left.
        if(player.transform.position.z > (currentSection+1)*sectionLength)
        {
            updateCurrentSection();
        }
    }
}
