/*
 * Holds per-session kill counts, experience and coins behind a static reference, and on waking it
 * starts the main music, reseeds Random and caps the frame rate at 60.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    public static GameManager _instance;
    public int zombieKilledTotal;
    public int zombieKilledCombo;
    public int exp;
    public int coin;
    private void Awake()
    {
        // Each GameManager that wakes overwrites the static reference, so the most recent one is
        // the one that is reached.
        _instance = this;
        AudioManager.Instance.PlayMainMusic();
        // The cast keeps only the low 32 bits of the tick count.
        Random.seed = (int)System.DateTime.Now.Ticks;
        Application.targetFrameRate = 60;
    }
    // Use this for initialization
    void Start () {
        zombieKilledTotal = 0;
        zombieKilledCombo = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
	}


}
