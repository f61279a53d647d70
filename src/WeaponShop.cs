/*
 * Drives the weapon shop screen from PlayerPrefs. Start forces weapons 1 and 2 unlocked, then
 * marks any weapon whose rankToUnlock the saved rank meets, tints the tiles and selects weapon 1.
 * Weapon i uses tile i - 1, so config entry 0 has no tile. Choosing a weapon shows its name,
 * followed by either its upgrade price or the rank it needs. UpgradeWeapon spends saved coins to
 * raise the Upgrade_Weapon level, which the in-game weapon manager multiplies into the bullet
 * count.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponShop : MonoBehaviour {

	public Image[] weaponBg;
	public Image[] weaponIcon;




	public Sprite lockBg;
	public Sprite unlockBg;
	int currentWeaponIndex;
	public Text name;
	public Text description;
	public Text upgradeText;

	public GunUpgradeSetting _setting;
	// Use this for initialization
	void Start () {
		PlayerPrefs.SetInt ("Weapon" + 1, 1);
		PlayerPrefs.SetInt ("Weapon" + 2, 1);
		
		UnlockWeapon ();
		LoadWeaponLock ();
		ChooseWeapon (1);
		currentWeaponIndex = 1;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void UnlockWeapon()
	{
		int currentRank = PlayerPrefs.GetInt ("Rank");
		for (int i = 0; i < _setting.arrayGunConfigs.Length; i++)
		{
			if (currentRank >= _setting.arrayGunConfigs [i].rankToUnlock)
			{
				PlayerPrefs.SetInt (("Weapon" + i.ToString ()), 1);
			}
		}
	}

	void LoadWeaponLock()
	{
		for (int i = 1; i <= weaponBg.Length; i++)
		{
			
			int unlock = PlayerPrefs.GetInt ("Weapon" + i.ToString ());
			if (unlock == 1)
			{

				// Unlocked tiles are dimmed; locked tiles keep a fully opaque lock background with
				// a dimmed icon.
				weaponBg [i - 1].color = new Color (1, 1, 1, 0.25f);
				weaponBg [i - 1].sprite = unlockBg;
			}
			else
			{
				weaponBg [i - 1].sprite = lockBg;
				weaponBg [i - 1].color = new Color (1, 1, 1, 1);
				
				weaponIcon [i - 1].color = new Color (1, 1, 1, 0.25f);
			}
		}
	}

	public void ChooseWeapon(int _index)
	{
		AudioManager.Instance.PlayerClick ();
		currentWeaponIndex = _index;
		int unlock = PlayerPrefs.GetInt ("Weapon" + _index.ToString ());
		int upgradeLevel = PlayerPrefs.GetInt ("Upgrade_Weapon" + _index.ToString ());
		if (unlock == 1)
		{
			// All tiles are dimmed and redrawn before the chosen one is set to full opacity, so
			// only one tile stays highlighted.
			SetAlphaBg ();
			LoadWeaponLock ();
			weaponBg [_index - 1].color = new Color (1, 1, 1, 1);
			name.text = _setting.arrayGunConfigs [_index].name;
			description.text = _setting.arrayGunConfigs [_index].description;
			// upgradeLevel counts the upgrades bought and indexes the next price. With 3 prices it
			// runs 0 to 3, and 3 shows "Full upgrade [3/3]".
			if (upgradeLevel < _setting.arrayGunConfigs [_index].priceToUpgrade.Length)
			{
				upgradeText.text = "Upgrade for " + _setting.arrayGunConfigs [_index].priceToUpgrade [upgradeLevel] + " coins[" + upgradeLevel.ToString () + "/" + _setting.arrayGunConfigs [_index].priceToUpgrade.Length.ToString ()+ "]";
			}
			else
			{
				upgradeText.text = "Full upgrade [" + upgradeLevel.ToString () + "/" + _setting.arrayGunConfigs [_index].priceToUpgrade.Length.ToString ()+ "]";
			}
		}
		else
		{
			name.text = _setting.arrayGunConfigs [_index].name;
			description.text = "Unlock with Rank " + _setting.arrayGunConfigs [_index].rankToUnlock;
			upgradeText.text = string.Empty;
		}
	}

	void SetAlphaBg()
	{
		for (int i = 1; i <= weaponBg.Length; i++)
		{
			weaponBg [i - 1].color = new Color (1, 1, 1, 0.25f);
		}
	}

	public void UpgradeWeapon()
	{
		AudioManager.Instance.PlayerClick ();
		int coin = PlayerPrefs.GetInt ("Coin");
		int upgradeLevel = PlayerPrefs.GetInt ("Upgrade_Weapon" + currentWeaponIndex.ToString ());
		// With no price left or too few coins, nothing is saved and only the text is refreshed.
		if (upgradeLevel < _setting.arrayGunConfigs [currentWeaponIndex].priceToUpgrade.Length)
		{
			int _priceNeed = _setting.arrayGunConfigs [currentWeaponIndex].priceToUpgrade [upgradeLevel];
			if (coin >= _priceNeed)
			{
				// With prices {100, 200, 300} at level 1 and 250 coins, 200 is paid, 50 coins
				// remain and the level becomes 2.
				coin -= _priceNeed;
				PlayerPrefs.SetInt ("Coin", coin);

				upgradeLevel++;
				PlayerPrefs.SetInt ("Upgrade_Weapon" + currentWeaponIndex.ToString (), upgradeLevel);
			}
		}
		ChooseWeapon (currentWeaponIndex); 
	}
}
