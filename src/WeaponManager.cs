/*
 * Owns the player's current weapon, its bullet count and firing. Update fires the active Gun when
 * S is held or after StartAttack, gated by the gun's cool-down and the player being alive. It
 * falls back to the sword in slot 0 when the bullet count reaches 0. LoadWeapon activates only the
 * chosen weapon, sets the bullets from the config and the saved upgrade level, and switches the
 * animation state.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponManager : MonoBehaviour {

	public GameObject[] weaponList;
	public int currentWeaponIndex;
	//Player
	PlayerAnimation _playAnimation;

	//Gun
	float _timer;

	//health
	PlayerHealth _health;

	//get weapon
	public Transform detectPoint;
	public LayerMask  giftMask;
	public int currentBullet;

	public GunUpgradeSetting _gunUpgrade;

	// Use this for initialization
	void Start () {
		_playAnimation = GetComponent<PlayerAnimation> ();
		_health = GetComponent<PlayerHealth> ();
		LoadWeapon ();
		_timer = 0;

	}
		
	// Update is called once per frame
	void Update () {
		_timer += Time.deltaTime;
		// Both firing paths share _timer, so the cool-down holds across keyboard and button input,
		// and only one path can fire in a frame unless the cool-down is 0.
		if (Input.GetKey (KeyCode.S) && _timer >= weaponList[currentWeaponIndex].GetComponent<Gun>().coolDown && !_health.isDie)
		{
			PlayAttackAnimation ();
			weaponList [currentWeaponIndex].GetComponent<Gun> ().Shoot ();
			AudioManager.Instance.PlayGun (currentWeaponIndex);
			_timer = 0; 
		}


		//DEBUG
		if (Input.GetKeyDown (KeyCode.UpArrow))
		{
			DetectWeapon ();
		}
		//DEBUG


		//Load sword if no bullet left
		if (currentBullet == 0)
		{
			currentWeaponIndex = 0;
			LoadWeapon ();
			// -1 marks the sword as having no count, so this branch runs once instead of reloading
			// every frame.
			currentBullet = -1;
		}
		if (_attackPress && _timer >= weaponList[currentWeaponIndex].GetComponent<Gun>().coolDown && !_health.isDie)
		{
			PlayAttackAnimation ();
			weaponList [currentWeaponIndex].GetComponent<Gun> ().Shoot ();
			AudioManager.Instance.PlayGun (currentWeaponIndex);
			_timer = 0; 
		}
	}
	//NON KEYBOARD CONTROL
	bool _attackPress;
	public void StartAttack()
	{
		_attackPress = true;
	}
	

	public void StopAttack()
	{
		_attackPress = false;
	}
	//NON KEYBOARD CONTROL


	public void LoadWeapon()
	{
		AudioManager.Instance.PlayGunVoice (currentWeaponIndex);
		// Each bought upgrade adds another full load: bulletTotal 30 at upgrade level 2 gives 90
		// bullets.
		currentBullet = _gunUpgrade.arrayGunConfigs [currentWeaponIndex].bulletTotal * (PlayerPrefs.GetInt ("Upgrade_Weapon" + currentWeaponIndex.ToString ())+1);
		for (int i = 0; i < weaponList.Length; i++)
		{
			weaponList [i].SetActive (false);
		}
		weaponList [currentWeaponIndex].SetActive (true);
		if (weaponList [currentWeaponIndex].GetComponent<Gun> ().currentWeapon == Gun.WEAPON_TYPE.sword)
		{
			_playAnimation.currentState = PlayerAnimation.STATE.SWORD;
		}

		else if (weaponList [currentWeaponIndex].GetComponent<Gun> ().currentWeapon == Gun.WEAPON_TYPE.pistol)
		{
			_playAnimation.currentState = PlayerAnimation.STATE.PISTOL;
		}

		else if (weaponList [currentWeaponIndex].GetComponent<Gun> ().currentWeapon == Gun.WEAPON_TYPE.machine)
		{
			_playAnimation.currentState = PlayerAnimation.STATE.MACHINE;
		}
		else if (weaponList [currentWeaponIndex].GetComponent<Gun> ().currentWeapon == Gun.WEAPON_TYPE.bazooka)
		{
			// The bazooka shares the MACHINE state here and attack animation 2 below.
			_playAnimation.currentState = PlayerAnimation.STATE.MACHINE;
		}
		_playAnimation.PlayWeaponState ();
	}

	void PlayAttackAnimation()
	{
		if (weaponList [currentWeaponIndex].GetComponent<Gun> ().currentWeapon == Gun.WEAPON_TYPE.sword)
		{
			_playAnimation.PlayAttack (0);
		}

		else if (weaponList [currentWeaponIndex].GetComponent<Gun> ().currentWeapon == Gun.WEAPON_TYPE.pistol)
		{
			_playAnimation.PlayAttack (1);
		}

		else if (weaponList [currentWeaponIndex].GetComponent<Gun> ().currentWeapon == Gun.WEAPON_TYPE.machine)
		{
			_playAnimation.PlayAttack (2);
		}
		else if (weaponList [currentWeaponIndex].GetComponent<Gun> ().currentWeapon == Gun.WEAPON_TYPE.bazooka)
		{
			_playAnimation.PlayAttack (2);
		}
	}
	
	public void ChangeToWeapon(int _value)
	{
		currentWeaponIndex = _value;
		LoadWeapon ();
	}

	public void DetectWeapon()
	{
		// A zero direction and zero distance make the cast an overlap test of a one-unit circle at
		// detectPoint.
		RaycastHit2D hit2d = Physics2D.CircleCast (detectPoint.position, 1, Vector2.zero, 0, giftMask);
		if (hit2d) {
			if (hit2d.collider.tag == "Gift") {
				// Box indices are one lower than weaponList indices, so box weapon 0 loads slot 1;
				// slot 0 is the sword.
				ChangeToWeapon (hit2d.collider.GetComponent<WeaponBox> ().weaponIndex + 1);
				hit2d.collider.GetComponent<WeaponBox> ().DestroyBox ();
			} 
			if (hit2d.collider.tag == "HealthBox") {
				GetComponent<PlayerHealth> ().FullLife ();
				hit2d.collider.GetComponent<HealthBox> ().DestroyBox ();
			}
		}
	}
}
