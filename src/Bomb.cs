/*
 * On spawn, deals 20 damage once to every Enemy-tagged collider on zombieMask within radius 5,
 * then removes itself after 2 seconds.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
    public LayerMask zombieMask;
	// Use this for initialization
	void Start () {
        KillEnemy();
        Destroy(gameObject,2);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void KillEnemy()
    {
        // A zero direction and zero distance make the cast act as a plain overlap test around the
        // position.
        RaycastHit2D[] circleHits = Physics2D.CircleCastAll(transform.position, 5, Vector3.zero, 0, zombieMask);

        if (circleHits.Length > 0)
        {
            foreach (RaycastHit2D hit in circleHits)
            {
                if(hit.collider.tag == "Enemy")
                {
                    hit.collider.GetComponent<ZombieHealth>().TakeDamage(20);
                }
            }
        }
    }
}
