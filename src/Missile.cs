using UnityEngine;

public class Missile : MonoBehaviour {
    public float movepSpeed;
    public GameObject explosion;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Moves along the missile's local down axis, so the prefab's rotation sets the path it
        // falls on.
        transform.Translate(Vector3.down * movepSpeed * Time.deltaTime);
	}

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Any trigger at all sets off the explosion, whether ground, player or enemy.
        Instantiate(explosion, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
