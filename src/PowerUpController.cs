using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A power-up dropped by a monster: it lands, waits to be tapped, then flies to the UI and counts
/// down.
/// </summary>
public class PowerUpController : MonoBehaviour {
	public GameObject icon;
	public int powerUpType;
	
	public bool monsterKilled = false;		//Set to true in gamemainscriptdrop monster
	
	public float targetY = 0;				//Lying position
	public float selfDestroyTime = 0;		//Time to destroy. self.gameobject.animator->close
	
	public GameObject rays;					//Icon rays
	public GameObject bgInact;				//Icon background
	public GameObject bgAct;
	
	private float powerUpActiveTime;
	private bool flyingToCoord; 						//Self move switch
	public Vector3 flyToCoord; 			//FLy to position
	
	private float startTimer;
	private float endTimer;
	
	private bool stoped;

	
	// Use this for initialization
	void Start () {
		monsterKilled = false;
		stoped = false;
		selfDestroyTime = 0;
		
		startTimer = 0;
		endTimer = 0;
		
		flyToCoord = GameObject.Find("Game UI/PowerUpPositionGizmo").GetComponent<RectTransform>().localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(monsterKilled && !stoped){//Slow down on land
			// The Rigidbody is removed at targetY so the drop stops there.
			if(gameObject.transform.position.y < targetY){
				Destroy(gameObject.GetComponent<Rigidbody2D>());
				stoped = true;
			}
		}
		
		// Time 0 means no timer is set, and the trigger fires only once.
		if(selfDestroyTime != 0 && selfDestroyTime <= Time.time){//TImer destroy and despawn
			selfDestroyTime = 0;
			gameObject.GetComponent<Animator>().SetTrigger(Animator.StringToHash("destroy"));//Close destroy
		}
		
		if(flyingToCoord && gameObject.GetComponent<RectTransform>().localPosition != flyToCoord){//Self fly
			Vector3 dir = flyToCoord - gameObject.GetComponent<RectTransform>().localPosition;
			if(dir.magnitude > 0.1f){
				// Moves 4% of the remaining distance each frame, snapping once within 0.1.
				gameObject.GetComponent<RectTransform>().localPosition += dir*0.04f;
			}else{
				gameObject.GetComponent<RectTransform>().localPosition = flyToCoord;
			}
		}
		
		//Upd ui
		if(startTimer != 0 && endTimer != 0){
			// A 10 s power-up 4 s in gives 0.4, so the bar shows 0.6.
			float currentCoef = (Time.time - startTimer) / powerUpActiveTime;
			if(currentCoef >= 1){//Count off
				gameObject.GetComponent<Animator>().SetTrigger(Animator.StringToHash("expired"));
			}else{
				bgAct.GetComponent<Image>().fillAmount = 1 - currentCoef;
			}
		}
	}
	
	public void setIcon(Sprite iconSprite){
		icon.GetComponent<Image>().sprite = iconSprite;
	}
	
	public void getPowerUp(){
		// Returns the active duration; 0 or less means an instant effect with no countdown.
		powerUpActiveTime = GameObject.Find("GameMainScript").GetComponent<GameMainScript>().usePowerUp(powerUpType);
		icon.GetComponent<Button>().interactable = false;
		
		if(powerUpActiveTime <= 0){//No need to add
			gameObject.GetComponent<Animator>().SetTrigger(Animator.StringToHash("expired"));
			
			
		}else{
			flyingToCoord = true;//Fly
			startTimer = Time.time;
			endTimer = Time.time + powerUpActiveTime;
			
			rays.SetActive(false);
		
			bgInact.SetActive(true);
			bgAct.SetActive(true);
			selfDestroyTime = 0;
			
			if(gameObject.GetComponent<Rigidbody2D>() != null)
				Destroy(gameObject.GetComponent<Rigidbody2D>());
			
			stoped = true;
			
			// Cancels any close animation that is already running.
			gameObject.GetComponent<Animator>().SetTrigger(Animator.StringToHash("canceldestroy"));
		}
	}
	
	public void die(){
		icon.GetComponent<Button>().interactable = false;
		Destroy(gameObject);
	}
	
	public void dieOnTImeout(){//Die only if can not be moved to ui. Else - delay
		// A power-up that has been used ignores the timeout and ends through expiry.
		if(startTimer == 0)
			Destroy(gameObject);
	}
}
