using UnityEngine;

/// <summary>
/// Removes an object once it is more than 10 units behind the main camera in z.
/// </summary>
public class destroyObjects : MonoBehaviour {
private Transform destroyPosition;
	// Use this for initialization
	void Start () {
		destroyPosition = GameObject.Find("Main Camera").transform;
	}
	
	// Update is called once per frame
	void Update () {
	if(transform.position.z <  destroyPosition.position.z-10){
	     	Destroy(gameObject);
    	}
	}
}
