/*
 * Performs the attack of the equipped weapon when Shoot is called. A sword hits by a short circle
 * cast and uses no ammo. Pistols and machine guns use hitscan rays, and the bullet they spawn is
 * only visual. The bazooka launches a BazookaBullet that does its own damage. Ranged shots spend
 * one round from the WeaponManager on the Player-tagged object, and facing comes from the sign of
 * the player's x scale.
 */
using UnityEngine;

public class Gun : MonoBehaviour {
    public enum WEAPON_TYPE { sword, pistol, machine, bazooka}
    public float coolDown;
    /// <summary>
    /// When set, a gun shot pierces along a 20-unit ray and hits every enemy on it; otherwise it
    /// hits only the first enemy within 5 units.
    /// </summary>
    public bool killAll;
    public GameObject bulletObj;
    public bool canShoot;
    public Transform shootPoint;
    public ParticleSystem shootEffect;
    public WEAPON_TYPE currentWeapon;
    private Transform _player;
    public LayerMask zombieMask;
    /// <summary>
    /// Owns the shared ammo count that Shoot reads and decrements.
    /// </summary>
    private WeaponManager _weaponManager;
	// Use this for initialization
	void Start () {
        _player = GameObject.FindGameObjectWithTag("Player").transform;
        _weaponManager = GameObject.FindGameObjectWithTag("Player").GetComponent<WeaponManager>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Shoot()
    {
        // At zero rounds the ranged cases do nothing, not even the effect, and the count never
        // goes below zero here.
        switch (currentWeapon)
        {
            case WEAPON_TYPE.sword:
                // The attack direction is the opposite of the player's x scale sign: a positive
                // scale, which PlayerController sets for direction 1, attacks toward -x.
                KillEnemyBySword(new Vector2(-Mathf.Sign(_player.localScale.x), 0));
                break;
            case WEAPON_TYPE.pistol:
                if(_weaponManager.currentBullet > 0)
                {
                    FireBullet();
                    _weaponManager.currentBullet -= 1;
                }
                break;
            case WEAPON_TYPE.machine:
                if (_weaponManager.currentBullet > 0)
                {
                    FireBullet();
                    _weaponManager.currentBullet -= 1;
                }
                break;
            case WEAPON_TYPE.bazooka:
                if (_weaponManager.currentBullet > 0)
                {
                    FireBazooka();
                    _weaponManager.currentBullet -= 1;
                }
                break;
            default:
                break;
        }
    }

    private void FireBullet()
    {
        // The muzzle effect is mirrored to face the shot and keeps its size from its own y scale.
        shootEffect.gameObject.transform.localScale = new Vector3(-Mathf.Sign(_player.localScale.x) * shootEffect.gameObject.transform.localScale.y, shootEffect.gameObject.transform.localScale.y, shootEffect.gameObject.transform.localScale.z);
        shootEffect.Play();
        GameObject fireBullet = Instantiate(bulletObj, shootPoint.position, Quaternion.identity);
        fireBullet.transform.localScale = new Vector3(Mathf.Sign(_player.localScale.x) * fireBullet.transform.localScale.y, fireBullet.transform.localScale.y, fireBullet.transform.localScale.z);
        if (killAll)
        {
            KillAllEnemyByGun(new Vector2(-Mathf.Sign(_player.localScale.x), 0)); 
        }
        else
        {
            KillEnemyByGun(new Vector2(-Mathf.Sign(_player.localScale.x), 0));
        }
        // The spawned bullet deals no damage; the raycast above has already applied it, and the
        // object is removed after 1 second.
        Destroy(fireBullet, 1);
    }

    /// <summary>
    /// No raycast is made and no timed destroy is set here: damage and removal are left to
    /// BazookaBullet's trigger handler.
    /// </summary>
    void FireBazooka()
    {
        shootEffect.gameObject.transform.localScale = new Vector3(-Mathf.Sign(_player.localScale.x) * shootEffect.gameObject.transform.localScale.y, shootEffect.gameObject.transform.localScale.y, shootEffect.gameObject.transform.localScale.z);
        shootEffect.Play();
        GameObject fireBullet = Instantiate(bulletObj, shootPoint.position, Quaternion.identity);
        fireBullet.transform.localScale = new Vector3(Mathf.Sign(_player.localScale.x) * fireBullet.transform.localScale.y, fireBullet.transform.localScale.y, fireBullet.transform.localScale.z);
        // BazookaBullet moves along its local left times _dir, so a positive player scale makes it
        // travel toward -x, the same way a gun ray goes.
        fireBullet.GetComponent<BazookaBullet>()._dir = Mathf.Sign(_player.localScale.x);
    }

    void KillEnemyByGun(Vector2 _dir)
    {
        RaycastHit2D rayHit = Physics2D.Raycast(shootPoint.position, _dir, 5f, zombieMask);

        if (rayHit)
        {
            if (rayHit.collider.tag == "Enemy")
            {
                rayHit.collider.GetComponent<ZombieHealth>().TakeDamage(1);
            }
        }
    }


    void KillAllEnemyByGun(Vector2 _dir)
    {
        // Each Enemy-tagged collider on the ray takes 1 damage, so three zombies lined up within
        // 20 units lose 1 life each.
        RaycastHit2D[] rayHits = Physics2D.RaycastAll(shootPoint.position, _dir, 20f, zombieMask);

        if (rayHits.Length > 0)
        {
            foreach (RaycastHit2D hit in rayHits)
            {
                if(hit.collider.tag == "Enemy")
                {
                    hit.collider.GetComponent<ZombieHealth>().TakeDamage(1);
                }
            }
        }
    }

    void KillEnemyBySword(Vector2 _dir)
    {
        // A circle of radius 0.5 swept 0.1 units forward reaches only enemies next to the shoot
        // point, and only the first hit is damaged.
        RaycastHit2D circleHit = Physics2D.CircleCast(shootPoint.position,0.5f, _dir, 0.1f, zombieMask);

        if (circleHit)
        {
            if (circleHit.collider.tag == "Enemy")
            {
                circleHit.collider.GetComponent<ZombieHealth>().TakeDamage(1);
            }
        }
    }
}
