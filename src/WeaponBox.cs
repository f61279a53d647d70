/*
 * A weapon pickup that shows the icon for its weaponIndex. Unless it is collected first, it starts
 * its Disappear animation after 6 seconds and is destroyed 2 seconds later.
 */
using UnityEngine;
using System.Collections;

public class WeaponBox : MonoBehaviour {

	public Sprite[] weaponIconList; 
	public int weaponIndex;

	public SpriteRenderer weaponIcon;

	Animator _animator;
	public GunUpgradeSetting _set;

	// Use this for initialization
	void Start () 
	{
		weaponIcon.sprite = weaponIconList [weaponIndex];

		_animator = GetComponent<Animator> ();
		StartCoroutine(AutoDestroy ());
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void DestroyBox()
	{
		_animator.SetBool ("Disappear", true);
		// The 2-second delay lets the Disappear animation play before the object is removed.
		Destroy (gameObject, 2);
	}

	IEnumerator AutoDestroy()
	{
		yield return new WaitForSeconds (6);
		_animator.SetBool ("Disappear", true);
		Destroy (gameObject, 2);
	}
}
