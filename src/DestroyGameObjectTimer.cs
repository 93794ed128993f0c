using UnityEngine;

public class DestroyGameObjectTimer : MonoBehaviour {
	
	public float destroyTimer = 3f;
	
	// Use this for initialization
	void Start () {
		// Destroy schedules removal destroyTimer seconds after Start, 3 by default.
		Destroy(gameObject, destroyTimer);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
