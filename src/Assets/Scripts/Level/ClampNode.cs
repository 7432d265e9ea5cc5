/*
 * A node that holds a charger or predator in place after it enters, until the player taps near the
 * node. On entry it records the opposite of the mover's direction as the side it came from, asks
 * the mover to clamp to this node and fades in a direction arrow. SetClampReleaseDirection then
 * swings that arrow from the entry angle to the chosen release angle. A tap within 5 units, an
 * unregister call from the held object or decommissioning releases the held object and hides the
 * arrow.
 */
using UnityEngine;

public class ClampNode : Node 
{
	private Charger clampedCharger;
	private Predator clampedPredator;
	private Vector2 enterFromDirection;
	private DirectionArrow directionArrow;

	protected override void Awake()
	{
		base.Awake();
		directionArrow = transform.Find("Direction Arrow Axis").GetComponent<DirectionArrow>();
	}
	
	public override void OnNodeEnter(Charger charger)
	{
		base.OnNodeEnter(charger);

		// Negated so the arrow's start angle points back the way the mover came: a mover
		// travelling (1,0) gives (-1,0).
		enterFromDirection = -charger.GetDirection();
		
		clampedCharger = charger;
		charger.ClampCharger(this);

		directionArrow.FadeArrowIn();
	}
	public override void OnNodeEnter(Predator predator)
	{
		base.OnNodeEnter(predator);
		
		enterFromDirection = -predator.GetDirection();
		
		clampedPredator = predator;
		predator.ClampPredator(this);
		
		directionArrow.FadeArrowIn();
	}

	public void UnregisterClampedCharger(Charger clampedCharger)
	{
		// This clears only when the argument is still the held charger, so an unregister call from
		// a charger that was already released does not hide the arrow shown for a newer one.
		if(clampedCharger == this.clampedCharger)
		{
			this.clampedCharger = null;
			directionArrow.FadeArrowOut();
		}
	}
	public void UnregisterClampedPredator(Predator clampedPredator)
	{
		if(clampedPredator == this.clampedPredator)
		{
			this.clampedPredator = null;
			directionArrow.FadeArrowOut();
		}
	}

	//Changes the direction flow arrow
	public void SetClampReleaseDirection(Vector2 releaseDirection)
	{
		directionArrow.RotateArrowFromTo(DirectionArrow.ConvertDirectionToAngle(enterFromDirection), 
		                                 DirectionArrow.ConvertDirectionToAngle(releaseDirection), 1);
	}

	public override void SetNodeShape(Shape newShape)
	{
		if(newShape == nodeShape)
			return;

		nodeShape = newShape;
		directionController.SetShape(newShape);

		switch(newShape)
		{
			case Shape.Circle:
				textureMapper.SetTexture("Circle Clamp Node.png");
			break;
			case Shape.Square:
				textureMapper.SetTexture("Square Clamp Node.png");
			break;
		}
		if(initialCharger != null)
		{
			initialCharger.SetShape(newShape);
		}
	}

	public override void OnTouchUp(Vector2 position)
	{
		base.OnTouchUp(position);

		//Unclamps the clamped charger when the player taps this node
		if(clampedCharger != null && Vector2.Distance(position, GetPosition_Vector2()) < 5f)
		{
			directionArrow.FadeArrowOut();
			clampedCharger.UnclampCharger();
			clampedCharger = null;
		}
		if(clampedPredator != null && Vector2.Distance(position, GetPosition_Vector2()) < 5f)
		{
			directionArrow.FadeArrowOut();
			clampedPredator.UnclampPredator();
			clampedPredator = null;
		}
	}

	public override void DecommissionObject()
	{
		base.DecommissionObject();
		directionArrow.DecommissionObject();
		
		if(clampedCharger)
		{
			Charger c = clampedCharger;
			clampedCharger = null;
			c.DecommissionObject();
		}
		if(clampedPredator)
		{
			Predator c = clampedPredator;
			clampedPredator = null;
			c.DecommissionObject();
		}
	}
}
