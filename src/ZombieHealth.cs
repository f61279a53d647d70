using UnityEngine;

public class ZombieHealth : MonoBehaviour
{
    public int maxLife;
    int currentLife;
    private bool isDie;

    // Start is called before the first frame update
    void Start()
    {
        currentLife = maxLife;
        isDie = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void TakeDamage(int _damage)
    {
        // A hit that leaves life above zero only flashes the sprites.
        if(currentLife - _damage > 0)
        {
            currentLife -= _damage;
            Blink();
        }
        else if(currentLife - _damage <= 0 && !isDie)
        {
            currentLife = 0;
            // Turning off the collider stops further hits from reaching the dead monster.
            GetComponent<BoxCollider2D>().enabled = false;
            // Guards the death against being handled twice for one monster.
            isDie = true;
            GetComponent<Zombie>().currentAction = Zombie.ACTION.DEAD;
        }
    }

    private void Blink()
    {
        // Flashes every child sprite red, not just the root's.
        for (int i = 0; i < GetComponentsInChildren<SpriteRenderer>().Length; i++)
        {
            var sprite = GetComponentsInChildren<SpriteRenderer>()[i];
            StartCoroutine(MMImage.Flicker(sprite, Color.red, 0.05f, 0.1f));
        }
    }
}
