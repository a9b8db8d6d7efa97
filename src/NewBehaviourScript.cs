using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Debug.Log("cxcxcxc");
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// 3D callback, so it only fires for 3D colliders, never Collider2D.
    /// </summary>
    void OnCollisionEnter(Collision  col)
    {
        Debug.Log("Collusion");

    }
}
