using UnityEngine;
using UnityEngine.UI;

public class HomeManager : MonoBehaviour {
    public GameObject shopPanel;
	// Use this for initialization
	void Start () {
        // The AudioManager must already exist when this Start runs.
        AudioManager.Instance.PlayHomeMfx();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ShowShopPanel()
    {
        shopPanel.SetActive(true);
        AudioManager.Instance.PlayerClick();
    }

    public void HideShopPanel()
    {
        shopPanel.SetActive(false);
        AudioManager.Instance.PlayerClick();
    }
}
