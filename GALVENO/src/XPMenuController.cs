/*
 * Turns g.score into experience on screen. Start shows the score and level; after a 2-second
 * pause, Update moves the score into g.progress.xp in steps, refreshing the bar, texts and level
 * label each frame. Once all of it is added, the continue button is labelled, the result is
 * tracked, progress is saved and the button is shown. The button then loads LevelUp or MenuMain.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class XPMenuController : MonoBehaviour 
{
	public XPBar xpBar;

    public Text scoreText;
    public Text bestScoreText;
    public Text experienceText;
    public Text toNextLevelText;
    public Text levelText;
    ZoomOutOnLevelUp zoomOutOnLevelUp;
    public Button continueButton;

    Status status;
    float timeToNextStatus;
    int scoreLeftToAdd;

    int xpDelta = 1;

    int lastLevel;

    AudioSource _audio;

    enum Status
    {
        Showing,
        IncreaseXP,
        Done
    }

    void Awake()
    {
        _audio = GetComponent<AudioSource>();
    }

	// Use this for initialization
	void Start () 
    {
        status = Status.Showing;
        timeToNextStatus = 2.0f;
        continueButton.gameObject.SetActive(false);
        lastLevel = ExperienceManager.getCurrentLevel();
        zoomOutOnLevelUp = levelText.GetComponent<ZoomOutOnLevelUp>();

        levelText.text = string.Format(g.t("LEVEL {0}"), lastLevel + 1);

        scoreText.text = string.Format(g.t("SCORE: {0}"), g.score);
        // Shown when this score ties or beats bestScore as it stands in g.progress.
        bestScoreText.gameObject.SetActive(g.score >= g.progress.bestScore);
        setExperienceText();

        scoreLeftToAdd = g.score;

        // Spreads the transfer over about 90 frames: a score of 450 adds 5 per frame, and any
        // score below 90 adds 1 per frame.
        xpDelta = scoreLeftToAdd / 90;
        if (xpDelta < 1) xpDelta = 1;
        setXPBarValue();
    }

    void setExperienceText()
    {
        int baseXp;
        int nextXP;

        int level = ExperienceManager.getCurrentLevel(g.progress.xp);

        ExperienceManager.getInfoForLevel(level, out baseXp, out nextXP);

        experienceText.text = string.Format(g.t("EXPERIENCE: {0}"), g.progress.xp);

        toNextLevelText.text = string.Format(g.t("to next level: {0}"), (nextXP - g.progress.xp));


        // Next-level thresholds above this limit replace the remaining-XP text with the max-level
        // message.
        if(nextXP > 268435456)
        {
            toNextLevelText.text = g.t("MAX LEVEL!");
        }
    }

    void setXPBarValue()
    {
        int baseXp;
        int nextXP;
        int level = ExperienceManager.getCurrentLevel(g.progress.xp);
        ExperienceManager.getInfoForLevel(level, out baseXp, out nextXP);

        // Fraction of the current level covered: with a base of 100, a next threshold of 200 and
        // xp of 150, the bar is half full.
        float actual = g.progress.xp - baseXp;
        float levelSpan = nextXP - baseXp;

        float val = actual / levelSpan;
        xpBar.setValue(val);
    }

	// Update is called once per frame
	void Update ()
	{
	    timeToNextStatus -= Time.deltaTime;

	    if (status == Status.Showing && timeToNextStatus <= 0)
	    {
	        status = Status.IncreaseXP;
            timeToNextStatus = 3;
            _audio.Play();
	    }

	    if (status == Status.IncreaseXP)
	    {
            // Caps the last step so xp never passes the score: with 7 left and a step of 5, the
            // final frames add 5 and then 2.
            if (xpDelta > scoreLeftToAdd) xpDelta = scoreLeftToAdd;

	        g.progress.xp += xpDelta;
            scoreLeftToAdd -= xpDelta;

	        // This runs once, because status leaves IncreaseXP, so saving, tracking and showing
	        // the button are not repeated.
	        if (scoreLeftToAdd <= 0)
	        {
	            status = Status.Done;

                Text buttonText = continueButton.GetComponentInChildren<Text>();

	            if (ExperienceManager.needsLevelUp())
	            {
	                buttonText.text = g.t("LEVEL UP");
	                TrackerManager.trackLevelUp(ExperienceManager.getCurrentLevel());

				
	            }
	            else
	            {
                    buttonText.text = g.t("CONTINUE");
	            }

                TrackerManager.trackScore(g.score);
                continueButton.gameObject.SetActive(true);
	            GameStorage.saveProgress();
	        }

            // Checked after each step, so crossing into a new level pulses the label and shows
            // that level, displayed one-based.
            if (lastLevel != ExperienceManager.getCurrentLevel())
            {
                lastLevel = ExperienceManager.getCurrentLevel();
                zoomOutOnLevelUp.pulse();
                levelText.text = string.Format(g.t("LEVEL {0}"), lastLevel + 1);
            }


            setExperienceText();
            setXPBarValue();
        }
	}

    public void OnButtonClick()
    {
        if (ExperienceManager.needsLevelUp())
        {
            SceneManager.LoadScene("LevelUp");
        }
        else
        {
            SceneManager.LoadScene("MenuMain");
        }
    }
}
