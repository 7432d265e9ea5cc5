/*
 * base for objects that take touch down, drag and up calls; the base methods alone set and clear
 * isTouching, so overrides must call them to keep it.
 */
using UnityEngine;

public abstract class TouchListener : MonoBehaviour
{
	protected bool isTouching;



	public virtual void OnTouchDown(Vector2 position)
	{
		isTouching = true;
	}

	public virtual void OnTouchDrag(Vector2 position)
	{
		;
	}

	public virtual void OnTouchUp(Vector2 position)
	{
		isTouching = false;
	}
}
