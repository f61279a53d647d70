/*
 * Drives the player's Animator. Walking is a bool, attacks and death are triggers, and the held
 * weapon is chosen by giving exactly one of animator layers 1 to 3 full weight.
 */
using UnityEngine;

public class PlayerAnimation : MonoBehaviour {
    private Animator _animator;
    /// <summary>
    /// SWORD, PISTOL and MACHINE correspond in order to animator layers 1, 2 and 3 in
    /// PlayWeaponState.
    /// </summary>
    public enum STATE { SWORD,PISTOL,MACHINE}
    public STATE currentState;
    private void Awake()
    {
        _animator = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Run()
    {
        _animator.SetBool("Walk", true);
    }

    public void Idle()
    {
        // The weapon layer is reapplied whenever the player stops, so a change to currentState
        // shows up when the player next goes idle.
        PlayWeaponState();
        _animator.SetBool("Walk", false);   
    }

    public void Die()
    {
        // All weapon layers are zeroed so that only the base layer's death animation plays.
        _animator.SetLayerWeight(1, 0);
        _animator.SetLayerWeight(2, 0);
        _animator.SetLayerWeight(3, 0);
        _animator.SetTrigger("Die");
    }

    public void PlayWeaponState()
    {
        switch (currentState)
        {
            case STATE.SWORD:
                _animator.SetLayerWeight(1, 1);
                _animator.SetLayerWeight(2, 0);
                _animator.SetLayerWeight(3, 0);
                break;
            case STATE.PISTOL:
                _animator.SetLayerWeight(1, 0);
                _animator.SetLayerWeight(2, 1);
                _animator.SetLayerWeight(3, 0);
                break;
            case STATE.MACHINE:
                _animator.SetLayerWeight(1, 0);
                _animator.SetLayerWeight(2, 0);
                _animator.SetLayerWeight(3, 1);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Index 0 fires the melee trigger, 1 and 2 fire the two shoot triggers, and any other index
    /// does nothing.
    /// </summary>
    public void PlayAttack(int index)
    {
        switch (index)
        {
            case 0:
                _animator.SetTrigger("Attack1");
                break;
            case 1:
                _animator.SetTrigger("Shoot1");
                break;
            case 2:
                _animator.SetTrigger("Shoot2");
                break;
            default:
                break;
        }
    }
}
