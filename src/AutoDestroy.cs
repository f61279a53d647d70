using UnityEngine;

public class AutoDestroy : MonoBehaviour {
    public float lifeTime;
	// Use this for initialization
	void Start () {
        // Removes this object lifeTime seconds after Start; zero removes it at the end of the
        // frame.
        Destroy(gameObject,lifeTime);
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
