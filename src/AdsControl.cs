using UnityEngine;
using UnityEngine.Advertisements;

public class AdsControl : MonoBehaviour
{
    private static AdsControl instance;

    public static AdsControl Instance
    {
        get
        {
            return instance;
        }
    }

    // Use this for initialization
    void Awake () {
        if (instance == null)
        {
            instance = this;
            // Kept across scene loads like the AudioManager; later copies never replace it.
            DontDestroyOnLoad(gameObject);
        }
    }

    public void showAds()
    {
        Advertisement.Show();
    }
}
