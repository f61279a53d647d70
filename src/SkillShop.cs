/*
 * Drives the skill shop screen from values saved in PlayerPrefs. Start first marks every skill
 * whose rankToUnlock the saved rank meets as Skill{i} = 1. It then selects slot 0 and tints the
 * icons, so both steps read the fresh flags. Picking a slot shows the skill's name, followed by
 * either its description and equip state or the rank it needs. Equip toggles the EquipSkill{i}
 * flag that the in-game skill generator reads.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class SkillShop : MonoBehaviour {

	[Serializable]
	public class SkillInfo
	{
		public string name;
		public string description;
		public int rankToUnlock;
	}

	public SkillInfo[] skillSlot;
	public Image[] iconList;
	public Text skillName;
	public Text skillDescription;
	public Text equipText;
	int currentIndex;

	void Start () 
	{
		UnlockSkill ();
		ChooseSkill (0);
		ShowSkillInfo ();
	}

	void Update () 
	{
	
	}

	void UnlockSkill()
	{
		int currentRank = PlayerPrefs.GetInt ("Rank");
		for (int i = 0; i < skillSlot.Length; i++)
		{
			// Nothing here writes 0, so an unlock flag once set is never cleared.
			if (currentRank >= skillSlot [i].rankToUnlock)
			{
				PlayerPrefs.SetInt (("Skill" + i.ToString ()), 1);
			}
		}
	}

	public void ShowSkillInfo()
	{
		for (int i = 0; i < skillSlot.Length; i++)
		{
			int unlock = PlayerPrefs.GetInt (("Skill" + i.ToString ()));
			if (unlock == 1)
			{
				iconList [i].color = new Color (1, 1, 1, 1);
			} 
			else
			{
				iconList [i].color = new Color (1, 1, 1, 0.2f);
			}
		}
	}

	public void ChooseSkill(int _index)
	{
		AudioManager.Instance.PlayerClick ();
		currentIndex = _index;
		// Missing keys read as 0, so a skill with no saved flags counts as locked and unequipped.
		int equip = PlayerPrefs.GetInt ("EquipSkill" + _index.ToString ());
		int unlock = PlayerPrefs.GetInt ("Skill" + _index.ToString ());
		skillName.text = skillSlot [_index].name;
		if (unlock == 1)
		{
			skillDescription.text = skillSlot [_index].description;
			if (equip == 0)
			{
				equipText.text = "Equip";
			}
			else
			{
				equipText.text = "Equiped";
			}
		}
		else
		{
			skillDescription.text = "Unlock by Rank " + skillSlot [_index].rankToUnlock.ToString();
			equipText.text = string.Empty;
		}
	}

	public void Equip()
	{
		AudioManager.Instance.PlayerClick ();
		int equip = PlayerPrefs.GetInt ("EquipSkill" + currentIndex.ToString ());
		int unlock = PlayerPrefs.GetInt ("Skill" + currentIndex.ToString ());
		// A locked skill can't be equipped, so the skill generator never offers it.
		if (equip == 0 && unlock == 1)
		{
			PlayerPrefs.SetInt ("EquipSkill" + currentIndex.ToString (), 1);
		}
		else
		{
			PlayerPrefs.SetInt ("EquipSkill" + currentIndex.ToString (), 0);
		}
		// Running ChooseSkill again refreshes the button label to Equip or Equiped after the
		// toggle.
		ChooseSkill (currentIndex);
	}
}
