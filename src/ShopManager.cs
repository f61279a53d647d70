/*
 * Shop screen controller. It switches between the character, weapon and skill tabs, with a click
 * sound and focus sprite for each, and opens the map panel. It keeps the coin label in step with
 * the Coin value in PlayerPrefs, which ChangeCoin and MoreCoin change, and a static reference lets
 * other scripts reach it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopManager : MonoBehaviour {
    public Image characterTab;
    public Image weaponTab;
    public Image skillTab;
    public Sprite focusTab;
    public Sprite hideTab;

    public GameObject characterPanel;
    public GameObject weaponPanel;
    public GameObject skillPanel;
    public GameObject mapPanel;
    public Text coinValueText;
    /// <summary>
    /// Set by each ShopManager's Awake, so the most recent one is the one that is reached.
    /// </summary>
    public static ShopManager _instance;
    // Use this for initialization
    private void Awake()
    {
        _instance = this;
    }
    void Start () {
        // Opening the character tab at start also plays a click, so AudioManager.Instance must
        // already exist.
        ShowCharacterTab();
        UpdateCoin();
    }
	
	// Update is called once per frame
	void Update () {
        // Refreshed every frame, so coins changed directly in PlayerPrefs by any script appear
        // without calling UpdateCoin.
        UpdateCoin();
    }

    public void ShowWeaponTab()
    {
        AudioManager.Instance.PlayerClick();
        // Each tab method gives the focus sprite to one tab and the hidden sprite to the other
        // two, and leaves only the matching panel active.
        weaponTab.sprite = focusTab;
        characterTab.sprite = hideTab;
        skillTab.sprite = hideTab;

        characterPanel.SetActive(false);
        weaponPanel.SetActive(true);
        skillPanel.SetActive(false);
    }

    public void ShowCharacterTab()
    {
        AudioManager.Instance.PlayerClick();
        weaponTab.sprite = hideTab;
        characterTab.sprite = focusTab;
        skillTab.sprite = hideTab;
        characterPanel.SetActive(true);
        weaponPanel.SetActive(false);
        skillPanel.SetActive(false);
    }

    public void ShowSkillTab()
    {
        AudioManager.Instance.PlayerClick();
        weaponTab.sprite = hideTab;
        characterTab.sprite = hideTab;
        skillTab.sprite = focusTab;

        characterPanel.SetActive(false);
        weaponPanel.SetActive(false);
        skillPanel.SetActive(true);
    }

    public void UpdateCoin()
    {
        // A missing Coin key reads as 0.
        int _coin = PlayerPrefs.GetInt("Coin");
        coinValueText.text = _coin.ToString();
    }

    /// <summary>
    /// Subtracts _value, e.g. 120 coins and a price of 50 store 70; no lower bound is applied here.
    /// </summary>
    public void ChangeCoin(int _value)
    {
        int _coin = PlayerPrefs.GetInt("Coin");
        _coin -= _value;
        PlayerPrefs.SetInt("Coin", _coin);
        UpdateCoin();
    }

    /// <summary>
    /// Adds _value and saves, e.g. 70 plus 30 stores 100.
    /// </summary>
    public void MoreCoin(int _value)
    {
        int _coin = PlayerPrefs.GetInt("Coin");
        _coin += _value;
        PlayerPrefs.SetInt("Coin", _coin);
        UpdateCoin();
    }
    public void OpenMap()
    {
        AudioManager.Instance.PlayerClick();
        mapPanel.SetActive(true);
    }
}
