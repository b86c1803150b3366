/*
 * Defines the global object that persists across scenes, plus the section and attribute indices
 * used elsewhere. Scenes call selfInstantiate, which additively loads _InitializationAdditive
 * while no instance exists. Awake loads progress, starts menu music and picks the text language;
 * the static t helpers return translated strings. Each frame it runs queued UI actions, updates
 * the interstitial helper and sends tracker keep-alives naming the active scene.
 */
using Snippets;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GALVENO.WSANative.Advertising;
using GALVENO.WSANative.IAPStore;

/// <summary>
/// Indexes the four pieces in a section's gameObjects; _GameManagerComponent moves indices 0 to 3
/// together.
/// </summary>
enum Section
{
    Road,
    LeftWalkside,
    RightWalkside,
    Surround,
}

/// <summary>
/// Indexes GameProgress.attributeLevel; needsLevelUp sums levels 0 through EnemyCount, so it covers
/// every member only while EnemyCount stays last.
/// </summary>
enum PlayerAttribute
{
    FirePower,
    FireRate,
    MaxLives,
    EnemyCount,
}

public class g : MonoBehaviour
{
    public static g inst;
    public const int MaxStatLevel = 10;
    public static GameProgress progress = new GameProgress();
    public AudioClip menuMusic, gameMusic;
    public AudioClip[] zombieSound;
    public static int score = 0;
    private AudioSource _audio;
    public static GameObject fxFolder;
    public static Vector3 playerPosition;
    public static int startWave = 0;

    [Tooltip("En DEBUG, el llenguatge a fer servir pel joc.")]
    public string forcedLanguageForDebug;

    public static string t(string key)
    {
        return Lang.getText(key);
    }
    public static string tUP(string key)
    {
        return Lang.getText(key).ToUpperInvariant();
    }
    public static string tLOW(string key)
    {
        return Lang.getText(key).ToLowerInvariant();
    }

    void Awake()
    {
        // A second g throws here instead of being discarded, which is why selfInstantiate loads
        // the scene only while inst is null.
        if (inst != null)
            throw new Exception("This must be a unique object");

        inst = this;

        DontDestroyOnLoad(this);

        GameStorage.loadProgress();
        _audio = GetComponent<AudioSource>();
        playMenuMusic();
        initializeLanguage();

    }

    private void initializeLanguage()
    {


        string lang;
        // Only Spanish selects its own file; every other system language uses English, unless a
        // debug build sets forcedLanguageForDebug.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Spanish:
                lang = "es";
                break;
            default:
                lang = "en";
                break;
        }
        if (Debug.isDebugBuild && !string.IsNullOrEmpty(forcedLanguageForDebug))
            lang = forcedLanguageForDebug;
        Lang.initializeXML("text/en.xml", "text/" + lang + ".xml", lang);
    }

    public static void selfInstantiate()
    {
        if (inst != null)
            return;
        SceneManager.LoadScene("_InitializationAdditive", LoadSceneMode.Additive);
    }



    private void Update()
    {
        ThreadTools.runUIActions();
        InterstitialHelper.update();
        if(Snippets.g.tracker.requiresKeepAlive())
        {
            Scene s = SceneManager.GetActiveScene();
            Snippets.g.tracker.keepAlive(s.name);
        }
    }

    public void playSampleInsteadOfMusic(AudioClip clip)
    {
        _audio.clip = clip;
        _audio.volume = 1.0f;
        _audio.loop = false;
        _audio.Play();
    }

    public void playMenuMusic()
    {
        // An unchanged clip keeps playing across scenes; after playSampleInsteadOfMusic swaps the
        // clip, the next call restarts the music.
        if (_audio.clip == menuMusic)
            return;
        _audio.clip = menuMusic;
        _audio.volume = 0.8f;
        _audio.loop = true;
        _audio.Play();
    }

    public void playGameMusic()
    {
        if (_audio.clip == gameMusic)
            return;
        _audio.clip = gameMusic;
        _audio.volume = 1.0f;
        _audio.loop = true;
        _audio.Play();
    }

}
