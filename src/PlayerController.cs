/*
 * Moves the player horizontally with the arrow keys while PlayerHealth reports it alive. Move sets
 * the facing, the run animation and the velocity from one signed direction, and StopMove zeroes
 * the velocity and returns to idle.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {
    private Rigidbody2D _rigidbody;
    public float moveSpeed;
    private PlayerAnimation _playAnimation;
    private PlayerHealth _health;
    // Use this for initialization
    void Start () {
        _rigidbody = GetComponent<Rigidbody2D>();
        _playAnimation = GetComponent<PlayerAnimation>();
        _health = GetComponent<PlayerHealth>();
        // Called in Start so the player begins idle and at rest, with the weapon layer already
        // applied.
        StopMove();
    }
	
	// Update is called once per frame
	void Update () {
        if (!_health.isDie)
        {
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                // The left arrow passes 1 and the right arrow -1, and the sign sets both the
                // velocity and the x scale; when both keys are held, the right arrow's call runs
                // last and wins.
                Move(1);
            }
            if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                StopMove();
            }

            if(Input.GetKey(KeyCode.RightArrow))
            {
                // Right-arrow movement is accepted only while x is below 10.
                if(transform.position.x < 10)
                {
                    Move(-1);
                }
               
            }
            if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                StopMove();
            }
        }
        
    }

    public void Move(float _direction)
    {
        if (!_health.isDie)
        {
            FaceToRight(_direction);
            _playAnimation.Run();
            // Vertical velocity is set to 0 on every move.
            _rigidbody.velocity = new Vector2(moveSpeed * _direction, 0);
        }
        
    }

    public void StopMove()
    {
        _playAnimation.Idle();
        _rigidbody.velocity = Vector2.zero;
    }

    void FaceToRight(float _direction)
    {
        // Facing is the x scale set to direction times the y scale, e.g. y 1 and direction -1 give
        // x -1; PlayerAnimation and Gun read this sign.
        transform.localScale = new Vector3(_direction * transform.localScale.y, transform.localScale.y, transform.localScale.z);
    }
}
