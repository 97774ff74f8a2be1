/*
 * Places a black-hole entrance at a given position and sort order, plays the appear animation, and
 * when that finishes hides it and plays the entrance animation; Close hides the whole object.
 */
using UnityEngine;
using UnityEngine.Events;

public class BlackHoleEntranceBeh : MonoBehaviour
{
	public tk2dSpriteAnimator	appearAnimator;
	public tk2dSpriteAnimator	entranceAnimator;

	private Transform	cacheTrans;

	public void Show(Vector3 position, int sort)
	{
		if(cacheTrans == null)
		{
			cacheTrans = transform;
		}
		
		cacheTrans.position	= position;
		
		appearAnimator.Sprite.SortingOrder = entranceAnimator.Sprite.SortingOrder = sort;
		
		this.gameObject.SetActive(true);
		
		appearAnimator.gameObject.SetActive(true);
		entranceAnimator.gameObject.SetActive(false);
		
		appearAnimator.Play();
		
		// Assigning with = replaces the handler set by any earlier Show, so repeated calls don't
		// stack handlers.
		appearAnimator.AnimationCompleted = delegate(tk2dSpriteAnimator arg1, tk2dSpriteAnimationClip arg2) 
		{
			appearAnimator.gameObject.SetActive(false);
			entranceAnimator.gameObject.SetActive(true);
			entranceAnimator.Play();
		};
	}
	
	public void Close()
	{
		this.gameObject.SetActive(false);
	}
}
