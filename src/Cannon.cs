/*
 * A turret that removes itself 15 seconds after it starts and fires every coolDown seconds
 * meanwhile. Each shot plays shootSfx, spawns a bullet object that is destroyed after 1 second,
 * and separately casts a 5-unit ray along _dir that takes 1 life from the nearest Enemy it hits.
 */
using UnityEngine;

public class Cannon : MonoBehaviour {
    public float _dir;
    public GameObject bulletObj;
    public Transform shootPoint;
    public LayerMask zombieMask;
    public float coolDown;
    private float timer;
    public AudioClip shootSfx;
    /// <summary>
    /// Taken from this object in Start, so the cannon needs an AudioSource component.
    /// </summary>
    private AudioSource _audio;
    
	// Use this for initialization
	void Start () {
        _audio = GetComponent<AudioSource>();
        Destroy(gameObject, 15f);
    }
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;
        if(timer >= coolDown)
        {
            // The timer is reset to 0 rather than reduced by coolDown, so any time beyond coolDown
            // is dropped and the real interval runs slightly longer.
            timer = 0;
            FireBullet();
        }
	}

    private void FireBullet()
    {
        _audio.PlayOneShot(shootSfx);
        GameObject fireBullet = Instantiate(bulletObj, shootPoint.position, Quaternion.identity);
        // The bullet's x scale sign is the opposite of _dir, with its size taken from y.
        fireBullet.transform.localScale = new Vector3(-_dir * fireBullet.transform.localScale.y, fireBullet.transform.localScale.y, fireBullet.transform.localScale.z);
        KillEnemyByGun(new Vector2(_dir, 0));
        Destroy(fireBullet, 1);
    }
    void KillEnemyByGun(Vector2 _dir)
    {
        // Raycast returns only the first collider on zombieMask along the ray, so one shot damages
        // at most one enemy.
        RaycastHit2D rayHit = Physics2D.Raycast(shootPoint.position, _dir, 5f, zombieMask);

        if (rayHit)
        {
            if (rayHit.collider.tag == "Enemy")
            {
                rayHit.collider.GetComponent<ZombieHealth>().TakeDamage(1);
            }
        }
    }
}
