/*
 * Tracks the player's life. Each hit hides the combo and flashes the sprites red. At 5 life or
 * below it flashes the blood mask. The first time life reaches 0 it disables the collider, plays
 * death, stops movement and shows game over, and PlayerController reads isDie to ignore input.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealth : MonoBehaviour {
    public int maxLife;
    public int currentLife;
    public bool isDie;
    // Use this for initialization
    void Start () {
        currentLife = maxLife;
        isDie = false;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void TakeDamage(int _damage)
    {
        // Damage is applied only while life is positive, so a hit at 0 or below changes nothing
        // and does not flash the sprites.
        if(currentLife > 0)
        {
            UIManager._UIManager.HidenCombo();
            currentLife -= _damage;
            Blink();
        }

        // This check runs even at 0 or below, so the blood mask keeps flashing on every later hit.
        if(currentLife <= 5)
        {
            UIManager._UIManager.BlinkBloodMask();
        }

        // isDie makes the death steps run once: with 1 life, 3 damage leaves -2 and triggers
        // death, and later hits skip this block.
        if (currentLife <= 0 && !isDie)
        {
            GetComponent<BoxCollider2D>().enabled = false;
            isDie = true;
            GetComponent<PlayerAnimation>().Die();
            GetComponent<PlayerController>().StopMove();
            UIManager._UIManager.ShowGameOver();
        }
    }

    /// <summary>
    /// Does not clear isDie, so it cannot bring back a dead player.
    /// </summary>
    public void FullLife()
    {
        currentLife = maxLife;
    }

    private void Blink()
    {
        foreach (SpriteRenderer renderer in GetComponentsInChildren<SpriteRenderer>())
        {
            // Flicker speed 0.05 and duration 0.1 give one red flash of about 0.1 seconds on every
            // child sprite.
            StartCoroutine(MMImage.Flicker(renderer, Color.red, 0.05f, 0.1f));
        }
    }
}
