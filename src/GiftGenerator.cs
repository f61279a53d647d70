/*
 * Drops gift boxes from height 6 at a random horizontal offset from the player, first after 5
 * seconds and then every timeRepeating seconds. Each box is given a random weapon index based on
 * how many weapons PlayerPrefs marks as unlocked.
 */
using UnityEngine;

public class GiftGenerator : MonoBehaviour {
    public float minRange;
    public float maxRange;
    private Transform _player;
    private int unlockWeaponCount;
    public GameObject giftObj;
    public float timeRepeating;
    // Use this for initialization
    void Start () {
        // The count is read once here, so weapons unlocked later in the same scene do not widen
        // the choice.
        LoadGunIndexUnlock();
        _player = GameObject.FindGameObjectWithTag("Player").transform;
        InvokeRepeating("GenGift",5,timeRepeating);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void GenGift()
    {
        float _rangeGun = Random.Range(minRange, maxRange);
        Vector3 _gunPos = new Vector3(_player.position.x + _rangeGun, 6, 0);
        // The int overload excludes the upper bound: 3 unlocked weapons give indices 0 to 2, and 0
        // unlocked weapons give 0.
        int _randGunIndex = Random.Range(0, unlockWeaponCount);
        GameObject _giftBox = Instantiate(giftObj, _gunPos, transform.rotation);
        _giftBox.GetComponent<WeaponBox>().weaponIndex = _randGunIndex;
    }

    private void LoadGunIndexUnlock()
    {
        unlockWeaponCount = 0;
        // Counts the keys Weapon1 to Weapon9 whose value is 1; Weapon0 is not checked.
        for (int i = 1; i < 10; i++)
        {
            if (PlayerPrefs.GetInt("Weapon"+ i) == 1)
            {
                unlockWeaponCount += 1;
            }
        }
    }
}
