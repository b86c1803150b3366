/*
 * Drives one stat-upgrade row. Awake finds the row's child texts, bar and button by name, labels
 * the row from managedStat and wires the button. Each click raises that stat's level in
 * g.progress, redraws the bar and plays the main camera's audio. A click does this only while
 * ExperienceManager reports a pending level-up and the stat is below g.MaxStatLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatManager : MonoBehaviour
{
    public int managedStat;

    Text statName;
    Text statSubName;
    Text statLevel;
    XPBar bar;
    Button button;

    // Use this for initialization
    void Awake()
    {
        // These child names must match the hierarchy exactly; a missing one makes GetComponent run
        // on null and throw.
        statName = transform.FindChild("StatName").GetComponent<Text>();
        statSubName = transform.FindChild("StatSubname").GetComponent<Text>();
        bar = GetComponentInChildren<XPBar>();
        button = transform.FindChild("Button").GetComponent<Button>();

        Transform obj = transform.Find("ProgressBar");
        statLevel = obj.FindChild("Level").GetComponent<Text>();

        button.onClick.AddListener(OnUpgradeLevelClicked);
        setStatNames();
    }

    void setStatNames()
    {
        string n = string.Empty;
        string d = string.Empty;

        // Indexes 0 to 2 pick fire power, fire rate and lives; any other index, including a
        // negative one, labels the row as enemy reduction.
        switch (managedStat)
        {
            case 0:
                n = "FIRE POWER";
                d = "Do more damage";
                break;
            case 1:
                n = "FIRE RATE";
                d = "Fire faster";
                break;
            case 2:
                n = "LIVES";
                d = "More lives to play";
                break;
            default:
                n = "REDUCE ENEMIES";
                d = "Less enemies per level";
                break;
        }

        n = g.t(n);
        d = g.t(d);

        statName.text = n;
        statSubName.text = d;
    }

    public void OnUpgradeLevelClicked()
    {
        if (!ExperienceManager.needsLevelUp())
        {
            return;
        }

        int actualLevel = g.progress.attributeLevel[managedStat];

        // Each stat is capped at g.MaxStatLevel.
        if (actualLevel >= g.MaxStatLevel)
        {
            return;
        }

        g.progress.attributeLevel[managedStat]++;
        updateProgressBar();

        GameObject camera = GameObject.Find("Main Camera");
        AudioSource audio = camera.GetComponent<AudioSource>();
        audio.Play();
    }

    void updateProgressBar()
    {
        int level = g.progress.attributeLevel[managedStat];
        // The bar divides by a fixed 10, so level 5 fills it halfway; setValue clamps anything
        // above 10 to full, whatever g.MaxStatLevel is.
        float val = level / 10f;
        bar.setValue(val);

        statLevel.text = string.Format(g.t("LEVEL {0}/{1}"), level, g.MaxStatLevel);
    }

    void Start()
    {
        updateProgressBar();
    }

    // Update is called once per frame
    void Update()
    {
    }
}
