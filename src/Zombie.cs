/*
 * Moves a zombie toward the player, attacks while touching it and handles its death. The trigger
 * callbacks switch currentAction to ATTACKING while the player is inside the trigger and back to
 * MOVING when the player leaves; Update acts on the state each frame. Nothing in this class sets
 * DEAD. When it is set, Update spawns blood and possibly a coin, updates GameManager's counts and
 * the combo icon once, then moves to RELEASE. RELEASE does nothing while the object waits to be
 * destroyed a second later.
 */
using UnityEngine;

public class Zombie : MonoBehaviour {

	public enum ACTION
	{
		MOVING,
		ATTACKING,
		DEAD,
		RELEASE
	}
	public ACTION currentAction;


	public Transform _player;

	public float moveSpeed;
	float currentSpeed;

	Rigidbody2D _rigidbody;

	//attack
	float _timer;
	public float coolDownAttack;

	Animator _animator;

	public GameObject _bloodEffect1;
	public GameObject _bloodEffect2;
	public GameObject coin;
	// Use this for initialization
	void Start () {
		_player = GameObject.FindGameObjectWithTag("Player").transform;
		_rigidbody = GetComponent<Rigidbody2D> ();
		_animator = GetComponent<Animator> ();

		currentSpeed = moveSpeed;
	}
	
	// Update is called once per frame
	void Update () {
		switch (currentAction) 
		{
		case ACTION.ATTACKING:
			FaceToPlayer ();
			currentSpeed = 0;
			_rigidbody.velocity = new Vector2 (currentSpeed, 0);
			_animator.SetBool("Attack", true);
			// The timer is not reset when the player leaves, so time spent earlier counts toward
			// the next hit; each full coolDownAttack deals 1 damage.
			_timer += Time.deltaTime;

			if (_timer >= coolDownAttack)
			{
				_timer = 0;
				if (!_player.GetComponent<PlayerHealth> ().isDie)
				{
					_player.GetComponent<PlayerHealth> ().TakeDamage (1);
				}
			}
			break;
		case ACTION.MOVING:
			currentSpeed = moveSpeed;
			_animator.SetBool("Attack", false);
			FaceToPlayer ();
			if (transform.position.x >= _player.position.x)
			{
				_rigidbody.velocity = new Vector2 (-currentSpeed, 0);
			} 
			else
			{
				_rigidbody.velocity = new Vector2 (currentSpeed, 0);
			}
			break;
		case ACTION.DEAD:
			currentSpeed = 0;
			_rigidbody.velocity = new Vector2 (currentSpeed, 0);
			_animator.SetTrigger("Die");
			Instantiate(_bloodEffect1, new Vector3(transform.position.x, transform.position.y + 0.75f, transform.position.z), transform.rotation);
			Instantiate(_bloodEffect2, new Vector3(transform.position.x, -2.0f, transform.position.z), Quaternion.Euler(-90, 90, 90));
			// The range is 0 to 2 inclusive, so a coin object drops on one kill in three, while
			// the coin counter below rises on every kill.
			int rd = Random.Range (0, 3);
			if (rd == 1)
			{
				Instantiate (coin, new Vector3 (transform.position.x, transform.position.y + 0.75f, transform.position.z), transform.rotation);
			}
			GameManager._instance.coin++;
			currentAction = ACTION.RELEASE;
			GameManager._instance.zombieKilledCombo++;
			GameManager._instance.zombieKilledTotal++;
			UIManager._UIManager.RandomCombo ();
			Destroy (gameObject, 1.0f);
			break;
		default:
			break;
		}
	}

	void FaceToPlayer()
	{
		if (transform.position.x >= _player.position.x)
		{
			// The x scale takes its size from y and its sign from the player's side: negative when
			// the zombie is at or to the right of the player.
			transform.localScale = new Vector3 (-Mathf.Abs (transform.localScale.y), transform.localScale.y, transform.localScale.z);
		}
		else
		{
			transform.localScale = new Vector3 (Mathf.Abs (transform.localScale.y), transform.localScale.y, transform.localScale.z);
		}
	}

	void OnTriggerStay2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player")
		{
			currentAction = ACTION.ATTACKING;
		}
	}

	void OnTriggerExit2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player" )
		{
			currentAction = ACTION.MOVING;
		}
	}
}
