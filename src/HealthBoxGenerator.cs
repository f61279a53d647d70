/*
 * Drops a health box from height 6 at a random horizontal offset from the player, first after 20
 * seconds and then every timeRepeating seconds.
 */
using UnityEngine;

public class HealthBoxGenerator : MonoBehaviour {
    public float minRange;
    public float maxRange;
    private Transform _player;
    public GameObject giftObj;
    public float timeRepeating;
    // Use this for initialization
    void Start()
    {
        _player = GameObject.FindGameObjectWithTag("Player").transform;
        InvokeRepeating("GenGift", 20, timeRepeating);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void GenGift()
    {
        // The float overload of Random.Range can return either bound, so offsets run from minRange
        // to maxRange inclusive.
        float _rangeBox = Random.Range(minRange, maxRange);
        Vector3 _boxPos = new Vector3(_player.position.x + _rangeBox, 6, 0);
        Instantiate(giftObj, _boxPos, transform.rotation);
    }
}
