/*
 * Holds upgrade price tables for the magic tower, tap tree, Fair, fireball and nut as public int
 * arrays set from outside; the class has no logic of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class GameSettings : MonoBehaviour {
	
	//Magic Tower Prices
	public int[] skillPricesMagicFireRate;
	public int[] skillPricesMagicProjectileSpeed;
	public int[] skillPricesMagicDamageHP;
	public int[] skillPricesMagicSkill;
	public int[] skillPricesMagicDamageArmor;
	
	//Tap Tree Prices
	public int[] skillPricesTreeHP;
	public int[] skillPricesTreeRegen;
	public int[] skillPricesTreeOnirsIncome;
	
	//Fair's Prices
	public int[] skillPricesFairFireRate;
	public int[] skillPricesFairDamage;
	public int[] skillPricesFairCooldown;
	
	
	/// <summary>
	/// The fireball and nut arrays below follow the same pattern, one int array per upgradable
	/// stat.
	/// </summary>
	public int[] skillPricesFireballDamageArmor;
	public int[] skillPricesFireballFireRate;
	public int[] skillPricesFireballSkill;
	public int[] skillPricesFireballSplashsize;
	public int[] skillPricesFireballDamageHP;
	
	public int[] skillPricesNutExplosionSize;
	public int[] skillPricesNutDamage;
	public int[] skillPricesNutCooldown;
	public int[] skillPricesNutHP;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
