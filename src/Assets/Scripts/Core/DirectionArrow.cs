/*
 * Animates a child "Direction Arrow" that shows a heading. Fading in grows the arrow and slides it
 * forward, then settles it back; fading out shrinks it; rotation turns this transform around Y.
 * The two fade coroutines share the `fading` flag, so starting one stops the other at its next
 * step. Rotations use an incrementing counter so that only the newest one keeps running. Every
 * animation advances once per physics step, and ConvertDirectionToAngle turns a 2D heading into
 * the Y angle these rotations use.
 */
using UnityEngine;
using System.Collections;

public class DirectionArrow : MonoBehaviour
{
	/// <summary>
	/// Records which fade coroutine currently owns the arrow's scale; each fade loop exits once
	/// another fade claims it.
	/// </summary>
	enum Fading { None, FadeIn, FadeOut };
	
	private VertColorizer colorizer;
	private Transform arrowTransform;
	
	private Fading fading;
	
	private bool fadedIn = true;
	
	private int rotationNumber;
	
	private void Awake()
	{
		colorizer = transform.Find( "Direction Arrow" ).GetComponent<VertColorizer>();
		arrowTransform = transform.Find( "Direction Arrow" );
	}
	
	public void FadeArrowOut()
	{
		colorizer.FadeOut( 2f );
		StartCoroutine( InternalFadeArrowOut() );
	}
	
	private IEnumerator InternalFadeArrowOut()
	{
		fading = Fading.FadeOut;
		while (arrowTransform.localScale.x > 0 && fading == Fading.FadeOut) 
		{
			// The arrow shrinks by 2 units per second and is clamped at 0, so from the settled
			// size of 1 it vanishes after 0.5 s.
			float scaleValue = Mathf.Max( arrowTransform.localScale.x - Time.fixedDeltaTime * 2, 0 );
			arrowTransform.localScale = new Vector3( scaleValue, scaleValue == 1 ? 2 : 1, scaleValue );
			yield return new WaitForFixedUpdate();	
		}
		
		if (fading == Fading.FadeOut)
			fading = Fading.None;
	}
	
	public void FadeArrowIn()
	{
		colorizer.FadeIn( 2f );
		StartCoroutine( InternalFadeArrowIn() );
	}
	
	private IEnumerator InternalFadeArrowIn()
	{
		fading = Fading.FadeIn;
		
		// There are two phases. First, over 0.75 s with ease-out, scale goes from 0 to 1.5 while z
		// slides from 0.5 to 1.5. Second, over 0.25 s with ease-in, scale goes back to 1 and z to
		// 1.0.
		float growDuration = 0.75f;
		float curTime = 0;
		float curPos = 0;
		while (curTime < growDuration && fading == Fading.FadeIn) {

			// Clamping makes the last step land exactly on the end time instead of overshooting
			// it.
			curTime = Mathf.Min( curTime + Time.fixedDeltaTime, growDuration );
			curPos = Easing.Sinusoidal.easeOut( curTime / growDuration );
		
			float scaleValue = 1.5f * curPos;
			arrowTransform.localScale = new Vector3( scaleValue, scaleValue == 1 ? 2 : 1, scaleValue );
			
			arrowTransform.localPosition = new Vector3( 0, 0, 0.5f + curPos );
			
			yield return new WaitForFixedUpdate();
		}
		// The shrink phase runs only if no fade out took over during the grow phase.
		if (fading == Fading.FadeIn)
		{
			curTime = 0;
		
			float shrinkDuration = 0.25f;
			while (curTime < shrinkDuration && fading == Fading.FadeIn) {
				curTime = Mathf.Min( curTime + Time.fixedDeltaTime, shrinkDuration );
				curPos = Easing.Sinusoidal.easeIn( curTime / shrinkDuration );
			
				float scaleValue = 1.5f - 0.5f * curPos;
				arrowTransform.localScale = new Vector3( scaleValue, scaleValue == 1 ? 2 : 1, scaleValue );
			
				arrowTransform.localPosition = new Vector3( 0, 0, 1.5f - curPos * 0.5f );
			
				yield return new WaitForFixedUpdate();
			}		
		}
		
		// The flag is left alone if another fade has claimed it in the meantime.
		if (fading == Fading.FadeIn)
			fading = Fading.None;
	}
	
	public void RotateArrowFromTo( float startAngle, float endAngle, float rate = 1 )
	{
		StartCoroutine( InternalRotateArrowFromTo( startAngle, endAngle, rate ) );
	}
	
	public void RotateArrowTo( float endAngle, float rate = 1 )
	{
		// Starts from this transform's current Y angle.
		StartCoroutine( InternalRotateArrowFromTo( transform.eulerAngles.y, endAngle, rate ) );
	}
	
	private IEnumerator InternalRotateArrowFromTo( float startAngle, float endAngle, float rate )
	{
		// The arrow always turns toward increasing angles. From 350 to 10 becomes 350 to 370, a 20
		// degree turn; equal angles give a full 360 degree turn.
		if (endAngle <= startAngle)
			endAngle += 360;
		
		float curTime = 0;
		
		float curAngle = startAngle;
		
		float angleDifference = endAngle - startAngle;
		// Turning speed is 180 degrees per second times rate, so a 90 degree turn at rate 1 takes
		// 0.5 s.
		float duration = angleDifference / (180f * rate);
		
		float curPos = 0;
		// the latest rotation stops the ones before it
		int myRotationNumber = ++rotationNumber;
		while (curTime < duration && myRotationNumber == rotationNumber) {
			curTime = Mathf.Min( curTime + Time.fixedDeltaTime, duration );
			curPos = Easing.Exponential.easeInOut( curTime / duration );
			
			curAngle = startAngle + angleDifference * curPos;
			transform.eulerAngles = new Vector3( 0, curAngle, 0 );
			
			yield return new WaitForFixedUpdate();	
		}
	}
	
	public void SetAngle( float angle )
	{
		transform.eulerAngles = new Vector3( 0, angle, 0 );
	}
	
	public void DecommissionObject()
	{
		// Hides the arrow with a fully transparent color; scale and rotation are left as they are.
		colorizer.SetColor( new Color( 0f, 0f, 0f, 0f ) );
	}
	
	public static float ConvertDirectionToAngle(Vector2 direction)
	{
		direction.Normalize();
		
		// A zero direction has no heading and maps to 0.
		if (direction.x == 0f && direction.y == 0f)
			return 0;
		
		// The angle is measured clockwise from +y. (0,1) gives 0, (1,0) gives 90, (0,-1) gives
		// 180, and (-1,0) gives -90, which the loops below wrap to 270.
		float angle = -Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
		angle += 90;
		
		while (angle < 0)
			angle += 360;
		while (angle >= 360)
			angle -= 360;
		
		return angle;
	}
}
