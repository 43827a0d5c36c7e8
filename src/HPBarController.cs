/*
 * Maps a health fraction linearly onto the heartbeat animation speed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class HPBarController : MonoBehaviour {
	
	public float minHeartRate;
	public float maxHeartRate;
	
	private int heartBeatAnimationHash = Animator.StringToHash("heartbeat");
	
	public void setHeartBeatRate(float hpPercent){
		// Example: with min 1, max 3 and hpPercent 0.25, the rate is 2 × 0.75 + 1 = 2.5.
		float heartBeatRate = (maxHeartRate-minHeartRate)*(1f-hpPercent)+minHeartRate;
		this.gameObject.GetComponent<Animator>().SetFloat(this.heartBeatAnimationHash,heartBeatRate);
	} 
}
