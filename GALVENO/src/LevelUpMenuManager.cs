/*
 * Shows the continue button once no level-up is pending; clicking it saves progress and loads the
 * main menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelUpMenuManager : MonoBehaviour
{

    public Button continueButton;
    bool continueNotShown = true;
    AudioSource _audio;

    void Awake()
    {
        continueButton.gameObject.SetActive(false);
        _audio = GetComponent<AudioSource>();
    }

    void Update()
    {
		// Polled every frame, so the button appears as soon as the last pending level-up is spent.
		if (!ExperienceManager.needsLevelUp() && continueNotShown)
        {
            continueButton.gameObject.SetActive(true);
        }
    }

    public void OnContinueClicked()
    {
        GameStorage.saveProgress();
        SceneManager.LoadScene("MenuMain");
    }
     
}
