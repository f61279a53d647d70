/*
 * Runs the in-game HUD and the shared pause and game-over panel. Awake publishes the instance as
 * _UIManager and resets the time scale, which pause and game over set to 0. Each frame, Update
 * redraws the weapon, kill count and life bar, and shows the combo counter once GameManager's
 * combo reaches 10. ShowPause and ShowGameOver fill the same result texts and update the per-level
 * high score. Only game over adds the run's coins, kills and EXP to the saved totals before
 * working out the rank.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UIManager : MonoBehaviour {

	public static UIManager _UIManager;

	public GameObject bloodMask;
	public GameObject gameOverPanel;
	public GameObject resumeBtn;
	public Image weaponIcon;
	public Image rankSprite;
	public Text gunBulletValue;
	public Text weaponName;
	public WeaponManager weaponManager;
	public GunUpgradeSetting _gunUpgrade;
	public Text zombieKilledValue;
	public Image playerLifeBar;

	PlayerHealth _player;

	//COMBO
	public Text comboValue;
	public Text comboLabel;

	//GAMEOVER
	public Text coinResultText;
	public Text zombieKilledText;
	public Text highScoreAreaText;
	public Text highScoreTotalText;
	public Text expText;
	public Text rankText;
	public Text nextRankText;
	public Text coinText;

	int _lastZombie;

	public Image comboImage;
	public Sprite[] comboIcon;

	// Use this for initialization
	void Awake () {
		_UIManager = this;
		// Time.timeScale carries over scene loads, so Retry or Back after a pause would otherwise
		// start frozen.
		Time.timeScale = 1;
	}

	void Start () {
		_lastZombie = 0;
		_player = GameObject.FindGameObjectWithTag ("Player").GetComponent<PlayerHealth> ();
	}
	
	// Update is called once per frame
	void Update () {

		ShowWeaponInfo ();

		// The counter is only shown here; it stays visible until HidenCombo resets the combo and
		// hides it.
		if (GameManager._instance.zombieKilledCombo >= 10)
		{
			comboValue.gameObject.SetActive (true);
			comboLabel.gameObject.SetActive (true);
			comboImage.gameObject.SetActive (true);
			comboValue.text = GameManager._instance.zombieKilledCombo.ToString ();
		}
	}

	public void RandomCombo()
	{
		// The int range excludes 4, so comboIcon needs at least four sprites.
		int rd = Random.Range (0, 4);
		comboImage.sprite = comboIcon [rd];
	}

	public void HidenCombo()
	{
		GameManager._instance.zombieKilledCombo = 0;
		comboValue.gameObject.SetActive (false);
		comboLabel.gameObject.SetActive (false);
		comboImage.gameObject.SetActive (false);
	}

	public void BlinkBloodMask()
	{
		bloodMask.SetActive (true);
	}

	public void ShowWeaponInfo()
	{
		weaponIcon.sprite = _gunUpgrade.arrayGunConfigs [weaponManager.currentWeaponIndex].weaponIcon;
		weaponName.text = _gunUpgrade.arrayGunConfigs [weaponManager.currentWeaponIndex].name;
		// Weapon slots 0 and 9 show no bullet count.
		if (weaponManager.currentWeaponIndex != 0 && weaponManager.currentWeaponIndex != 9)
		{
			gunBulletValue.gameObject.SetActive (true);
			gunBulletValue.text = weaponManager.currentBullet.ToString ();

		}
		else
		{
			gunBulletValue.gameObject.SetActive (false);
		}
		zombieKilledValue.text = GameManager._instance.zombieKilledTotal.ToString ();
		// The float cast keeps the fraction: 3 of 5 life gives 0.6 rather than integer 0.
		playerLifeBar.fillAmount = (float)_player.currentLife / _player.maxLife;
	}

	public void ShowPause()
	{
		AdsControl.Instance.showAds ();
		Time.timeScale = 0;
		gameOverPanel.SetActive (true);
		resumeBtn.SetActive (true);
		coinResultText.text = GameManager._instance.coin.ToString ();
		zombieKilledText.text = "X" + GameManager._instance.zombieKilledTotal.ToString ();
		highScoreAreaText.text = GameManager._instance.zombieKilledTotal.ToString();
		// High scores are stored per scene index under HighScore plus the loaded level, and are
		// replaced only when this run's kills are strictly higher.
		int highScore = PlayerPrefs.GetInt("HighScore" + Application.loadedLevel.ToString());
		if (highScore >= GameManager._instance.zombieKilledTotal)
		{
			highScoreTotalText.text = highScore.ToString();
		}
		else
		{
			highScoreTotalText.text = GameManager._instance.zombieKilledTotal.ToString();
			PlayerPrefs.SetInt ("HighScore" + Application.loadedLevel.ToString (), GameManager._instance.zombieKilledTotal);
		}


		// Experience is a tenth of the kills, rounded down: 37 kills give 3. Unlike game over,
		// nothing is added to the saved EXP here, so the rank shown comes from earlier runs.
		GameManager._instance.exp = Mathf.FloorToInt (GameManager._instance.zombieKilledTotal * 0.1f);
		expText.text = GameManager._instance.exp.ToString ();
		rankText.text = "Rank " + GetRank (PlayerPrefs.GetInt ("EXP")).ToString ();
		PlayerPrefs.SetInt ("Rank", GetRank (PlayerPrefs.GetInt ("EXP")));
		// The next threshold is looked up using the current rank as the index; past the last it reads FULL RANK.
		nextRankText.text = GetRank (PlayerPrefs.GetInt ("EXP")) < _gunUpgrade.rankLevel.Length ? "Next " + _gunUpgrade.rankLevel [GetRank (PlayerPrefs.GetInt ("EXP"))].ToString () : "FULL RANK";
		// The bar fills by rank over the number of thresholds: rank 2 of 4 thresholds gives 0.5.
		rankSprite.fillAmount = (float)PlayerPrefs.GetInt ("Rank") / _gunUpgrade.rankLevel.Length;
	}

	public void Resume()
	{
		Time.timeScale = 1;
		resumeBtn.SetActive (false);
		gameOverPanel.SetActive (false);
	}

	public void ShowGameOver()
	{
		StartCoroutine (ShowGameOverIE ());
	}

	IEnumerator ShowGameOverIE()
	{
		// WaitForSeconds uses scaled time, so the one-second delay passes before timeScale is set
		// to 0 below.
		yield return new WaitForSeconds (1);
		AdsControl.Instance.showAds ();
		Time.timeScale = 0;
		gameOverPanel.SetActive (true);
		coinResultText.text = GameManager._instance.coin.ToString ();
		zombieKilledText.text = "X" + GameManager._instance.zombieKilledTotal.ToString ();
		highScoreAreaText.text = GameManager._instance.zombieKilledTotal.ToString();
		int highScore = PlayerPrefs.GetInt("HighScore" + Application.loadedLevel.ToString());
		if (highScore >= GameManager._instance.zombieKilledTotal)
		{
			highScoreTotalText.text = highScore.ToString();
		}
		else
		{
			highScoreTotalText.text = GameManager._instance.zombieKilledTotal.ToString();
			PlayerPrefs.SetInt ("HighScore" + Application.loadedLevel.ToString (), GameManager._instance.zombieKilledTotal);
		}

		// The totals are saved before the rank lines below, so the rank read back from EXP already
		// includes this run.
		SaveCoin ();
		SaveZombieKilled ();
		GameManager._instance.exp = Mathf.FloorToInt (GameManager._instance.zombieKilledTotal * 0.1f);
		SaveExp ();
		expText.text = GameManager._instance.exp.ToString ();
		rankText.text = "Rank " + GetRank (PlayerPrefs.GetInt ("EXP")).ToString ();
		PlayerPrefs.SetInt ("Rank", GetRank (PlayerPrefs.GetInt ("EXP")));
		nextRankText.text = GetRank (PlayerPrefs.GetInt ("EXP")) < _gunUpgrade.rankLevel.Length ? "Next " + _gunUpgrade.rankLevel [GetRank (PlayerPrefs.GetInt ("EXP"))].ToString () : "FULL RANK";
		rankSprite.fillAmount = (float)PlayerPrefs.GetInt ("Rank") / _gunUpgrade.rankLevel.Length;
	}

	void SaveCoin()
	{
		PlayerPrefs.SetInt ("Coin", (PlayerPrefs.GetInt ("Coin") + GameManager._instance.coin));
	}

	void SaveZombieKilled()
	{
		PlayerPrefs.SetInt ("ZombieKilled", (PlayerPrefs.GetInt ("ZombieKilled") + GameManager._instance.zombieKilledTotal));
	}

	void SaveExp()
	{
		int currentExp = PlayerPrefs.GetInt ("EXP");
		PlayerPrefs.SetInt ("EXP", (currentExp + GameManager._instance.exp));
	}

	int GetRank(int _exp)
	{
		// Counts the thresholds strictly below the EXP. With rankLevel {10, 30}, 30 EXP gives rank
		// 1 and 31 gives rank 2, the highest.
		int rank = 0;
		for(int i = 0; i < _gunUpgrade.rankLevel.Length; i++)
		{
			if (_exp > _gunUpgrade.rankLevel [i])
			{
				rank++;
			}
		}
		return rank;
	}
		

	public void Back()
	{
		Application.LoadLevel (0);
	}

	public void Retry()
	{
		// Reloading the current scene restarts the level; Awake then resets the time scale.
		Application.LoadLevel (Application.loadedLevel);
	}
}
