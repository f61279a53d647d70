/*
 * A projectile that flies horizontally each frame in the direction given by _dir and, on touching
 * an Enemy-tagged trigger, spawns the explosion prefab and removes itself.
 */
using UnityEngine;

public class BazookaBullet : MonoBehaviour {
    public float moveSpeed;
    public float _dir;
    public GameObject explosion;
	// Use this for initialization
	void Start () {
        // A _dir of 1 gives a negative x scale and a _dir of -1 a positive one, keeping the size
        // from y.
        transform.localScale = new Vector3(-_dir * Mathf.Abs(transform.localScale.y), transform.localScale.y, transform.localScale.z);
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(moveSpeed * Vector3.left * _dir * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Colliders of any other tag are ignored, so the bullet passes through them.
        if(col.gameObject.tag == "Enemy")
        {
            Instantiate(explosion, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }
}
