using UnityEngine;

public class TargetControl : MonoBehaviour {

	// Each strike of the ball on this target counts one hit toward the current level.
	void OnCollisionEnter () {
		LevelManager.targetHit++;
	}
}
