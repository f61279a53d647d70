/*
 * A pickup that starts its Disappear animation either when DestroyBox is called or 6 seconds after
 * it spawns, and is removed 2 seconds later so the animation can play out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HealthBox : MonoBehaviour {
    private Animator _animator;
    // Use this for initialization
    void Start () {
        _animator = GetComponent<Animator>();
        StartCoroutine(AutoDestroy());
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void DestroyBox()
    {
        _animator.SetBool("Disappear", true);
        Destroy(gameObject,2);
    }

    IEnumerator AutoDestroy()
    {
        // This timer keeps running after DestroyBox, so it can request the same removal a second
        // time.
        yield return new WaitForSeconds(6);
        _animator.SetBool("Disappear", true);
        Destroy(gameObject, 2);
    }
}
