using Snippets;
using UnityEngine;
using UnityEngine.UI;

public class StartWaveButton : MonoBehaviour
{

    /// <summary>
    /// The game starts from g.startWave = nWave - 1, and only once g.progress.maxWaveReached is at
    /// least nWave.
    /// </summary>
    public int nWave;
    // Use this for initialization

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
