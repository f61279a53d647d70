/*
 * The map selection panel. It reads the total zombie kill count and high scores from PlayerPrefs
 * and shows how many kills each locked map still needs. Map 1 is always open. Maps 2 and 3 open
 * once their kill thresholds are reached, and GoMap loads a scene only for an open map.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MapSelector : MonoBehaviour {
    public GameObject mapPanel;
    /// <summary>
    /// Index 0 is the kill threshold for map 2 and index 1 for map 3.
    /// </summary>
    public int[] enemyToUnlock;
    public Image[] unlockIcon;
    public Text highScoreText1;
    public Text highScoreText2;
    public Text highScoreText3;
    public Text leftZombie2;
    public Text leftZombie3;
    int remainZombie2;
    int remainZombie3;
    // Use this for initialization
    void Start()
    {
        int _zombieKilled =  PlayerPrefs.GetInt("ZombieKilled");
        // With a threshold of 100, 30 kills leave 70 to go; 120 kills give -20, which is clamped
        // to 0 below so that 0 means unlocked.
        remainZombie2 = enemyToUnlock[0] - _zombieKilled;
        remainZombie3 = enemyToUnlock[1] - _zombieKilled;
        if (remainZombie2 <= 0)
        {
            remainZombie2 = 0;
        }
        if (remainZombie3 <= 0)
        {
            remainZombie3 = 0;
        }
        // LoadMap must run after the remaining counts are computed, since it displays them and
        // uses them for the lock icons.
        LoadMap();
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void Back()
    {
        mapPanel.SetActive(false);
    }
    void LoadMap()
    {
        int _highScore1 = PlayerPrefs.GetInt("HighScore1");
        int _highScore2 = PlayerPrefs.GetInt("HighScore2");
        int _highScore3 = PlayerPrefs.GetInt("HighScore3");
        highScoreText1.text = _highScore1.ToString();
        highScoreText2.text = _highScore2.ToString();
        highScoreText3.text = _highScore3.ToString();

        leftZombie2.text = remainZombie2.ToString();
        leftZombie3.text = remainZombie3.ToString();
        // Map 1 never shows a lock icon.
        unlockIcon[0].enabled = false;

        // A lock icon shows while any kills remain and hides once the count reaches 0.
        if (remainZombie2 == 0)
        {
            unlockIcon[1].enabled = false;
        }
        else
        {
            unlockIcon[1].enabled = true;
        }

        if (remainZombie3 == 0)
        {
            unlockIcon[2].enabled = false;
        }
        else
        {
            unlockIcon[2].enabled = true;
        }
    }

    public void GoMap(int _index)
    {
        // Indices other than 0, 1 and 2, or a locked map, leave the scene unchanged.
        switch (_index)
        {
            case 0:
                Application.LoadLevel("Map1");
                break;
            case 1:
                if(remainZombie2 == 0)
                {
                    Application.LoadLevel("Map2");
                }
                break;
            case 2:
                if (remainZombie3 == 0)
                {
                    Application.LoadLevel("Map3");
                }
                break;
            default:
                break;
        }
    }
}
