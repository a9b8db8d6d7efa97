using UnityEngine;

public class Player : MonoBehaviour 
{
	private bool OnTheRock = false;


	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		// Any 2D collision sets this, whatever the other object is.
		OnTheRock = true;
	}
}
