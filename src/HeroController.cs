/*
 * Drives the hero's animator and its facing. Each frame, Update moves lookAngleCurrent toward
 * lookAngle by a fixed step, never overshooting, and applies it as a Z-axis rotation. The fire
 * methods set animator parameters. Their MakeProjectileNow counterparts call back into
 * GameMainScript to create the actual force ball or fireball. The fire bools are only set to true
 * here, and they stay true until StopAllFireAnimations clears both.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class HeroController : MonoBehaviour {

	public Animator anim;
	public float lookAngle;
	private float lookAngleCurrent;
	public float lookAngleRotationSpeed = 3f;

	public GameMainScript MainScript;
	
	private int fireArrowHash = Animator.StringToHash("FireForceBall");
	private int arrowFireRateHash = Animator.StringToHash("FireForceBallRate");
	
	private int fireBallHash = Animator.StringToHash("FireFireBall");
	private int fireBallFireRateHash = Animator.StringToHash("FireFireBallRate");
	
	
	private int nutAimHash = Animator.StringToHash("NutAim");
	private int nutFireHash = Animator.StringToHash("NutFire");
	
	// Use this for initialization
	void Start () {
		// This replaces any Animator assigned to anim beforehand.
		anim = this.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// The step is a fixed number of degrees per frame. For example, going from 0 to 10 at
		// speed 3 gives 3, 6, 9, then a clamp to 10.
		if (lookAngle!=lookAngleCurrent){
			if (lookAngleCurrent>lookAngle){
				lookAngleCurrent -= lookAngleRotationSpeed;
				if (lookAngleCurrent<lookAngle){
					lookAngleCurrent = lookAngle;
				}
			}else{
				lookAngleCurrent += lookAngleRotationSpeed;
				if (lookAngleCurrent>lookAngle){
					lookAngleCurrent = lookAngle;
				}
			}
		}
		this.GetComponent<Transform>().rotation = Quaternion.AngleAxis(lookAngleCurrent,Vector3.forward);
	}
	
	public void nutAimStart(){
		anim.SetBool(nutAimHash,true);
	}
	
	public void nutAimStop(){
		anim.SetBool(nutAimHash,false);
	}
	
	public void nutFire(){
		anim.SetTrigger(nutFireHash);
	}
	
	
	public void fireArrowAnimation(){
		anim.SetBool(fireArrowHash,true);
	}
	
	public void setArrowFireRate(float fireRate){
		anim.SetFloat(arrowFireRateHash,fireRate);
	}
	
	public void fireArrowMakeProjectileNow(){
		MainScript.makeForceBall();
	}
	
	
	
	public void fireFireBallAnimation(){
		anim.SetBool(fireBallHash,true);
	}
	
	public void setFireBallFireRate(float fireRate){
		anim.SetFloat(fireBallFireRateHash,fireRate);
	}
	
	public void fireFireBallMakeProjectileNow(){
		MainScript.makeFireBall();
	}
	
	/// <summary>
	/// Both fire bools stay true after their fire methods run; this is the only place here that
	/// resets them.
	/// </summary>
	public void StopAllFireAnimations(){
		anim.SetBool(fireArrowHash,false);
		anim.SetBool(fireBallHash,false);
	}
	
}
