using UnityEngine;

/// <summary>
/// Jitters the camera around originalPos while shakeDuration is above zero.
/// </summary>
public class CameraShake : MonoBehaviour
{
	public Transform camTransform;
	
	// How long the object should shake for.
	public float shakeDuration = 0f;
	
	// Amplitude of the shake. A larger value shakes the camera harder.
	public float shakeAmount = 0.7f;
	/// <summary>
	/// Multiplies how fast shakeDuration counts down; 2 makes a 0.8 shake last 0.4 seconds.
	/// </summary>
	public float decreaseFactor = 1.0f;
	
	public Vector3 originalPos;
	
	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}
	
	void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}
	
	void Update()
	{

		// No shaking while the game is paused, since deltaTime would not drain the duration.
		if (Time.timeScale == 0)
			return;

		if (shakeDuration > 0)
		{
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			
			shakeDuration -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			shakeDuration = 0f;
			// Writes the rest position every idle frame, so anything else that moves this
			// transform is overridden.
			camTransform.localPosition = originalPos;
		}
	}

	public void stopShake()
	{

		shakeDuration = 0f;
		camTransform.localPosition = originalPos;

	}
}
