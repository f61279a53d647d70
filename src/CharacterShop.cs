/*
 * Each frame, the character shop panel is refreshed from PlayerPrefs. A skill slot is shown only
 * when that skill is owned and equipped. The panel also shows the current rank, the threshold for
 * the next rank and a progress bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterShop : MonoBehaviour {
    public GameObject skillSlot1;
    public GameObject skillSlot2;
    public GameObject skillSlot3;
    public GunUpgradeSetting _setting;
    public Text currentRankText;
    public Text nextRankText;
    private int currentRank;
    public Image rankProgress;
    // Use this for initialization
    void Start()
    {
        // Read once when the panel starts, so a rank change saved later in the same scene is not
        // shown.
        currentRank = PlayerPrefs.GetInt("Rank",0);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateCharacterInfo();
    }

    public void UpdateCharacterInfo()
    {
        // Missing keys read as 0, so a skill that was never bought hides its slot; an owned skill
        // shows only when its equip flag is exactly 1.
        if(PlayerPrefs.GetInt("Skill0")== 0)
        {
            skillSlot1.SetActive(false);
        }
        else
        {
            if(PlayerPrefs.GetInt("EquipSkill0") == 1)
            {
                skillSlot1.SetActive(true);
            }
            else
            {
                skillSlot1.SetActive(false);
            }
        }

        if (PlayerPrefs.GetInt("Skill1") == 0)
        {
            skillSlot2.SetActive(false);
        }
        else
        {
            if (PlayerPrefs.GetInt("EquipSkill1") == 1)
            {
                skillSlot2.SetActive(true);
            }
            else
            {
                skillSlot2.SetActive(false);
            }
        }

        if (PlayerPrefs.GetInt("Skill2") == 0)
        {
            skillSlot3.SetActive(false);
        }
        else
        {
            if (PlayerPrefs.GetInt("EquipSkill2") == 1)
            {
                skillSlot3.SetActive(true);
            }
            else
            {
                skillSlot3.SetActive(false);
            }
        }

        currentRankText.text = "RANK " + currentRank.ToString();
        // With five thresholds, rank 2 shows rankLevel[2]; rank 5 or higher falls past the array
        // and shows FULL RANK.
        if (currentRank < _setting.rankLevel.Length)
        {
            nextRankText.text = "NEXT RANK : " + _setting.rankLevel[currentRank];
        }
        else
        {
            nextRankText.text = "FULL RANK";
        }
        // Float division gives the share of ranks reached, e.g. rank 2 of 5 thresholds fills 0.4
        // of the bar.
        rankProgress.fillAmount = (float)currentRank / _setting.rankLevel.Length;
    }
}
