/*
 * Holds references for a power-up animation: objects to recolor, colors and sprites, plus die,
 * which destroys its object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUpAnimController : MonoBehaviour {
	public GameObject[] recolorObjects;
	
	public GameObject heroSprite;
	public GameObject powerupSprite;
	public GameObject text;
	
	public Color red;
	public Color blue;
	public Color green;
	public Color yellow;
	
	public Sprite[] heroSprites;
	public Sprite[] powerupSprites;
	
	public void die(){
		Destroy(gameObject);
	}
}
