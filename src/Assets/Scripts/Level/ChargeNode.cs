/*
 * A node that counts as satisfied once a charger of its shape and sign arrives carrying enough
 * charge. Setup stores the required charge and shows it on a child text mesh. When a charger
 * enters and qualifies, the node marks itself filled, tells the charger, snaps it to the node's
 * position and asks NodeManager to check for victory. Decommissioning clears the filled flag, so a
 * reused node starts unfilled.
 */
using UnityEngine;

public class ChargeNode : Node 
{
	private int neededCharge;
	private TextMesh neededChargeText;

	private bool chargeFilled;

	protected override void Awake()
	{
		base.Awake();
		// Requires a child named "Needed Charge" that carries a TextMesh; otherwise this line
		// throws.
		neededChargeText = transform.Find("Needed Charge").GetComponent<TextMesh>();
	}

	//Called when the node is spawned for usage in the level
	public void InitializeChargeNode(Vector2 position, int neededCharge, Shape shape, ClockDirection direction)
	{
		InitializeNode(position, shape, direction);
		
		this.neededCharge = neededCharge;
		chargeFilled = false;
		neededChargeText.text = neededCharge.ToString();
	}
	
	public override void OnNodeEnter(Charger charger)
	{
		base.OnNodeEnter(charger);
		
		if(!chargeFilled && charger.GetShape() == GetNodeShape())
		{
			// A negative requirement needs at least that much negative charge: a requirement of -2
			// accepts -2 or -3 but not -1. GetType is an exact match, so subclasses of either
			// charger type do not qualify.
			if(neededCharge < 0 && charger.GetType() == typeof(NegativeCharger) && charger.GetNumCharges() <= neededCharge)
			{
				FillCharge();
				charger.FillChargeNode(this);
				charger.SetPosition(GetPosition_Vector2());
			}
			else if(neededCharge > 0 && charger.GetType() == typeof(PositiveCharger) && charger.GetNumCharges() >= neededCharge)
			{
				FillCharge();
				charger.FillChargeNode(this);
				charger.SetPosition(GetPosition_Vector2());
			}
		}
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
				textureMapper.SetTexture("Circle Charge Node.png");
			break;
			case Shape.Square:
				textureMapper.SetTexture("Square Charge Node.png");
			break;
		}
		if(initialCharger != null)
		{
			initialCharger.SetShape(newShape);
		}
	}

	public void FillCharge()
	{
		chargeFilled = true;
		NodeManager.CheckForVictory();
	}
	public bool IsChargeFilled()
	{
		return chargeFilled;
	}

	public void SetNeededCharge(int newNeededCharge)
	{
		if(newNeededCharge > 0)
		{
			// The magnitude is capped at 4 on either side, so 7 becomes 4 and -9 becomes -4. An
			// input of zero leaves the stored value unchanged but still rewrites the text.
			neededCharge = Mathf.Min(newNeededCharge, 4);
		}
		else if(newNeededCharge < 0)
		{
			neededCharge = Mathf.Max(newNeededCharge, -4);
		}
		neededChargeText.text = neededCharge.ToString();
	}
	public void SetNeededChargeToZero()
	{
		neededCharge = 0;
		neededChargeText.text = string.Empty;
	}
	public int GetNeededCharge()
	{
		return neededCharge;
	}
	
	public override void CommissionObject_Editor()
	{
		base.CommissionObject_Editor();
		SetNeededCharge(1);
	}

	public override void DecommissionObject()
	{
		chargeFilled = false;
		base.DecommissionObject();
	}
}
