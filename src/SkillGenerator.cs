/*
 * Offers the player a random equipped skill on a timer and carries it out when its button is
 * pressed. Start reads the EquipSkill0 to EquipSkill2 flags that the skill shop writes and keeps
 * the indices whose flag is 1. Every coolDown seconds, Update picks one of those indices, shows
 * its icon and enables the button. SpawnSkill then spawns the matching bomb or cannon near the
 * player and hides the button again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SkillGenerator : MonoBehaviour {

	public Sprite[] skillIconList;
	public Image skillImage;
	/// <summary>
	/// Holds only indices 0 to 2, each at most once; when it is empty, GetSkill shows nothing.
	/// </summary>
	List<int> skillIndexList = new List<int>();
	int currentSkillIndex;

	public float coolDown;
	float timer;

	void Start()
	{
		_player = GameObject.FindGameObjectWithTag ("Player").transform;
		if (PlayerPrefs.GetInt ("EquipSkill0") == 1)
		{
			skillIndexList.Add(0);
		}
		if (PlayerPrefs.GetInt ("EquipSkill1") == 1)
		{
			skillIndexList.Add(1);
		}
		if (PlayerPrefs.GetInt ("EquipSkill2") == 1)
		{
			skillIndexList.Add(2);
		}
		HidenSkill ();
	}

	void Update ()
	{
		// The timer keeps running while a skill is shown, so a later pick can replace one that was
		// not used.
		timer += Time.deltaTime;
		if (timer >= coolDown)
		{
			timer = 0;
			GetSkill();
		}
	}

	void GetSkill()
	{
		if (skillIndexList.Count > 0) {
			int rd = Random.Range (0, skillIndexList.Count);
			currentSkillIndex = skillIndexList [rd];
			skillImage.enabled = true;
			skillImage.GetComponent<Button> ().enabled = true;
			skillImage.sprite = skillIconList [currentSkillIndex];
		}
	}

	void HidenSkill()
	{
		skillImage.enabled = false;
		skillImage.GetComponent<Button> ().enabled = false;
	}

	/* Skill action */

	public GameObject bomb;
	public GameObject cannon;
	Transform _player;

	void SpawnSingleBomb()
	{
		// Bombs appear 3.5 units to either side of the player at a fixed height of 6; the cannon
		// goes 3.5 units to the right at height -3.
		Vector3 pos = new Vector3 (_player.position.x - 3.5f, 6, 0);
		Instantiate (bomb, pos, transform.rotation);
	}

	void SpawnMultiBomb()
	{
		Vector3 pos = new Vector3 (_player.position.x - 3.5f, 6, 0);
		Vector3 pos2 = new Vector3 (_player.position.x + 3.5f, 6, 0);
		Instantiate (bomb, pos, transform.rotation);
		Instantiate (bomb, pos2, transform.rotation);
	}

	void SpawnCanon()
	{
		Vector3 pos = new Vector3 (_player.position.x + 3.5f, -3, 0);
		Instantiate (cannon, pos, transform.rotation);
	}

	public void SpawnSkill()
	{
		switch (currentSkillIndex) 
		{
		case 0:
			SpawnSingleBomb();
			break;
		case 1:
			SpawnMultiBomb();
			break;
		case 2:
			SpawnCanon();
			break;
		default:
			break;
		}
		HidenSkill ();
	}
}
