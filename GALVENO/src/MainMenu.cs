/*
 * Runs the main menu: it greys out wave-start buttons beyond maxWaveReached, shows an interstitial
 * on each visit after the first, and starts a game at wave 0 or at a checkpoint. A locked
 * checkpoint opens a popup instead of starting. g.selfInstantiate runs in Awake, before the
 * g.progress reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

	/// <summary>
	/// Static, so its value persists across scene loads; only the menu's first Start skips the
	/// interstitial.
	/// </summary>
	static bool first = true;
    public GameObject wave10Btn;
    public GameObject wave20Btn;
    public GameObject wave30Btn;
    public GameObject windowsKeysText;
    public GameObject popupMenu;
    public UnityEngine.UI.Text popupMenuText;
    public AudioClip _clip;

    void Awake()
    {
        // Esto servirá para poder instanciar la clase.
        g.selfInstantiate();

        decideGrayBtn(wave10Btn);
        decideGrayBtn(wave20Btn);
        decideGrayBtn(wave30Btn);

        windowsKeysText.SetActive(false);
    }

    void decideGrayBtn(GameObject obj)
    {
        UnityEngine.UI.Image im = obj.GetComponent<UnityEngine.UI.Image>();
        StartWaveButton btn = obj.GetComponent<StartWaveButton>();

        if (g.progress.maxWaveReached < btn.nWave)
        {
            im.color = Color.gray;
        }
    }

    void Start()
    {
        if(!first)
        {
            InterstitialHelper.show();
        }

        first = false;
    }

    public void OnDismissPopup()
    {
        popupMenu.SetActive(false);
    }

    public void openZombieDoom()
    {
        Snippets.Tools.openMarketplace("com.elvolix.zombie.doom", "main_screen_banner");
    }

    public void OnPlayClick()
    {
        startWave(0);
    }

    void processStartWave(GameObject waveObject)
    {
        UnityEngine.UI.Image im = waveObject.GetComponent<UnityEngine.UI.Image>();
        StartWaveButton btn = waveObject.GetComponent<StartWaveButton>();

        if (g.progress.maxWaveReached < btn.nWave)
        {
            // For nWave 10, the popup names waves 9 and 10, using the format string returned by
            // g.t.
            popupMenuText.text = string.Format(g.t("BEAT WAVE {0} TO START FROM WAVE {1}"), (btn.nWave - 1), btn.nWave);
            popupMenu.GetComponent<Animator>().Play("Entry");
            popupMenu.SetActive(true);
        }
        else
        {
            // Waves are zero-based: the wave-10 button stores 9 in g.startWave, just as
            // OnPlayClick stores 0.
            startWave(btn.nWave - 1);
        }
    }

    public void OnPlayWave10()
    {
        processStartWave(wave10Btn);
    }

    public void OnPlayWave20()
    {
        processStartWave(wave20Btn);
    }

    public void OnPlayWave30()
    {
        processStartWave(wave30Btn);
    }


    void startWave(int nWave)
    {
        g.inst.playSampleInsteadOfMusic(_clip);
        g.startWave = nWave;

        // With the daltarix flag set, the clip still plays and startWave is still set, but no
        // scene loads.
        if (!Snippets.g.cfg.daltarix)
            SceneManager.LoadScene("game");
    }

}
