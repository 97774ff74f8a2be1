/*
 * Places a black-hole exit sprite and its glow at a given position and sort order and shows them;
 * Close hides them.
 */
using UnityEngine;
using UnityEngine.Events;

public class BlackHoleExportBeh : MonoBehaviour
{
	public tk2dSprite				exportSprite;
	public tk2dSprite				exportGlowSprite;
	
	private Transform	cacheTrans;
	
	public void Show(Vector3 position, int sort)
	{
		if(cacheTrans == null)
		{
			cacheTrans = transform;
		}
		
		cacheTrans.position	= position;
		
		exportSprite.SortingOrder		= sort;
		// The glow draws ten orders above the exit sprite, so sort 5 gives 15.
		exportGlowSprite.SortingOrder	= sort + 10;
		
		this.gameObject.SetActive(true);
	}
	
	public void Close()
	{
		this.gameObject.SetActive(false);
	}
}
