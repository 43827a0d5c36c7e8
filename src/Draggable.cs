/*
 * Lets a sprite hierarchy be dragged with the mouse while keeping its draw order tied to height.
 * Start and every drag step turn the object's y position into a base sorting order, and
 * offsetLayers shifts all SpriteRenderers below this object onto that base.
 */
using UnityEngine;

public class Draggable : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;
	public int zindexOffset;

	void Start()
	{
		// Lower objects draw on top: y = 0.5 gives -5000 and y = -0.5 gives 5000, plus
		// zindexOffset.
		offsetLayers((int)(gameObject.GetComponent<Transform>().position.y*-10000) + zindexOffset);
	}

	void OnMouseDown()
	{	
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		// Keeps the gap between the grab point and the object's position, so the object does not
		// jump to the cursor when the drag starts.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z)); 
	}
	
	void OnMouseDrag()
	{
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z); 
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;		
		transform.position = curPosition;
		offsetLayers((int)(gameObject.GetComponent<Transform>().position.y*-10000) + zindexOffset);
	}


	/// <summary>
	/// Rebases rather than accumulates: with child orders 3 and 5 and an amount of 100, the
	/// smallest becomes 100 and the other 102, however many times this runs.
	/// </summary>
	public void offsetLayers(int aOffsetAmount)
	{
		int minOffset = getMinOffset(gameObject.transform);
		addOffsetToChild(gameObject.transform, aOffsetAmount, minOffset);
	}
	private void addOffsetToChild(Transform aChild, int aOffset, int minOffset)
	{	
		SpriteRenderer aRend = aChild.gameObject.GetComponent<SpriteRenderer>();
		if (aRend)
		{
			aRend.sortingOrder += aOffset-minOffset;
		}
		foreach(Transform child in aChild.transform)
		{
			addOffsetToChild(child, aOffset, minOffset);
		}
	}

	//getting min render layer for offset
	private int getMinOffset(Transform aChild)
	{
		// Sentinel for a hierarchy with no SpriteRenderer; in that case addOffsetToChild changes
		// nothing.
		int min = 999999999;
		SpriteRenderer aRend = aChild.gameObject.GetComponent<SpriteRenderer>();
		if (aRend)
		{
			if (aRend.sortingOrder < min)
			{
				min = aRend.sortingOrder;
			}
		}

		foreach(Transform child in aChild.transform)
		{
			int childMin = getMinOffset(child);
			if (childMin < min)
			{
				min = childMin;
			}
		}

		return min;
	}
}
