/*
 * Moves a pooled charger through the node graph and carries the charges it picks up.
 * InitializeCharger puts it on its start node and on the connection to its target node.
 * FixedUpdate then moves it by moveSpeed per physics step, and on arriving at a node calls that
 * node's OnNodeEnter before UpdateDirection turns it onto the next connection by the node's
 * rotation. currentConnection, movingTowardsNode, directionNormalized and distanceToNode describe
 * one position and are changed together, including by ReverseDirection and TeleportToNode.
 * FillChargeNode and DecommissionObject stop the charger and decommission its charges, and
 * DecommissionObject also returns it to ObjectPools.
 */
using UnityEngine;
using System.Collections.Generic;

//A charger runs along the connections like a predator, turning at each node by the node's rotation.
//It picks up the charges it touches and gives them to a charge node of its shape.
public abstract class Charger : MonoBehaviour, PoolObject
{
	/// <summary>
	/// The start node; SetInitialNode and DecommissionObject keep that node's SetInitialCharger
	/// link pointing at this charger or at null.
	/// </summary>
	protected Node initialNode;
	protected NodeConnection currentConnection;
	protected Node movingTowardsNode;
	protected Vector2 directionNormalized;
	/// <summary>
	/// The distance left along currentConnection to movingTowardsNode; zero means the charger
	/// stands on a node.
	/// </summary>
	protected float distanceToNode;
	
	protected bool initialized;
	protected bool movementFrozen;
	protected bool absorbed;
	protected bool stranded;
	/// <summary>
	/// Not cleared when the charger reverses, so OnTriggerEnter compares against the way it
	/// actually last moved.
	/// </summary>
	protected Vector2 lastMovedInDirection = Vector2.zero;
	
	protected float moveSpeed = 10f;
	
	protected DirectionArrow directionArrow;
	protected ClampNode clampedToNode;
	protected SphereCollider sphereCollider;
	protected UVTextureMapper textureMapper;
	
	protected Shape shape = Shape.Circle;
	protected List<Charge> charges = new List<Charge>();
	
	private const float CHARGE_SPACING = 3f;
	
	//+1 for a positive charger, -1 for a negative one
	protected abstract int GetChargeSign();
	
	void Awake() {
		directionArrow = transform.Find("Direction Arrow Normalizer/Direction Arrow Axis").GetComponent<DirectionArrow>();
		sphereCollider = (SphereCollider) collider;
		textureMapper = GetComponent<UVTextureMapper>();
	}
	
	protected void InitializeCharger( Node initialNode, Node initialTargetNode )
	{
		// A missing node returns the charger to the pool before it is registered with
		// ChargerManager.
		if (initialNode == null || initialTargetNode == null) {
			DecommissionObject();
			return;
		}
		ChargerManager.RegisterCharger( this );
		
		initialized = true;
		
		this.initialNode = initialNode;
		SetShape( initialNode.GetNodeShape() );
		Vector2 nodePosition = initialNode.GetPosition_Vector2();
		transform.position = new Vector3( nodePosition.x, 2, nodePosition.y );
		
		currentConnection = initialNode.GetConnectionTo( initialTargetNode );
		if (currentConnection != null)
		{
			currentConnection.RegisterConnectedCharger( this );
			movingTowardsNode = initialTargetNode;
			
			directionNormalized = currentConnection.GetDirectionTowardsOtherNode( initialNode ).normalized;
			distanceToNode = currentConnection.GetDistanceBetweenNodes();
		}
		else
		{
			movingTowardsNode = null;
			
			directionNormalized = (initialTargetNode.GetPosition_Vector2() - initialNode.GetPosition_Vector2()).normalized;
			distanceToNode = 0f;
		}
	}
	
	public void SetInitialNode( Node newNode )
	{
		if (newNode == initialNode)
			return;
		
		// Clears the old target first, because it was only valid for the previous start node; this
		// also fades the arrow out.
		SetInitialTargetNode( null );
		
		if (initialNode != null)
			initialNode.SetInitialCharger(null);
		
		initialNode = newNode;
		newNode.SetInitialCharger( this );
		SetShape( newNode.GetNodeShape() );
		SetPosition( newNode.GetPosition_Vector2() );
	}
	
	public Node GetInitialNode()
	{
		return initialNode;
	}
	
	public void SetInitialTargetNode( Node newNode )
	{
		if (newNode == movingTowardsNode)
			return;
		
		if (newNode == null)
		{
			if (movingTowardsNode != null)
				directionArrow.FadeArrowOut();
			movingTowardsNode = null;
		}
		else if (initialNode != null && initialNode.IsHardConnectedTo( newNode ))
		{
			if (movingTowardsNode == null)
				directionArrow.FadeArrowIn();
			
			movingTowardsNode = newNode;
			directionArrow.RotateArrowTo( DirectionArrow.ConvertDirectionToAngle( initialNode.GetConnectionTo(newNode).GetDirectionTowardsOtherNode(initialNode) ) );
		}
	}
	
	public Node GetInitialTargetNode()
	{
		return movingTowardsNode;
	}
	
	public void StopMovement()
	{
		movementFrozen = true;
	}
	
	//True while the charger still runs: a node it enters may end the level, absorb, or decommission it
	private bool IsRunning()
	{
		return initialized && !movementFrozen && !absorbed;
	}
	
	void FixedUpdate()
	{
		if (!IsRunning() || clampedToNode != null)
			return;
		
		// For example, with a fixedDeltaTime of 0.02 and a speed of 10, the charger moves 0.2
		// units per step.
		float amountToMove = Time.fixedDeltaTime * moveSpeed;
		if (stranded)
		{
			//At a dead end: wait at the node for a connection to leave by
			UpdateDirection();
			return;
		}
		Move( ref amountToMove );
		
		// Any distance left over after reaching the node is spent on the new connection. For
		// example, with 0.2 to move and 0.05 left to the node, the charger moves 0.05, turns, then
		// moves 0.15 more.
		if (distanceToNode <= 0)
		{
			if (movingTowardsNode != null)
				movingTowardsNode.OnNodeEnter( this );
			// Entering the node or turning may stop the charger, so it checks again before moving
			// any further.
			if (!IsRunning())
				return;
			UpdateDirection();
			if (!IsRunning())
				return;
			
			if (clampedToNode == null)
				Move( ref amountToMove );
			else
				clampedToNode.SetClampReleaseDirection( directionNormalized );
		}
	}
	
	void Move( ref float amountToMove )
	{
		if (amountToMove > 0 && !stranded)
		{
			// The step is capped at the node, so the charger never overshoots it.
			float movedAmount = Mathf.Min( amountToMove, distanceToNode );
			transform.position += new Vector3( directionNormalized.x, 0, directionNormalized.y ) * (movedAmount);
			distanceToNode -= movedAmount;
			amountToMove -= movedAmount;
			lastMovedInDirection = directionNormalized;
		}
	}
	
	void UpdateDirection()
	{
		if (distanceToNode == 0) {
			if (currentConnection)
				currentConnection.UnregisterConnectedCharger(this);
			
			if (movingTowardsNode == null)
			{
				DecommissionObject();
				return;
			}
			else if (movingTowardsNode.GetRotationDirection() == ClockDirection.Clockwise)
				currentConnection = movingTowardsNode.GetNextConnectionClockwiseFromDirection(-directionNormalized);
			else if (movingTowardsNode.GetRotationDirection() == ClockDirection.CounterClockwise)
				currentConnection = movingTowardsNode.GetNextConnectionCounterClockwiseFromDirection(-directionNormalized);
			
			// With no connection to leave by, the charger is stranded and FixedUpdate retries each
			// step.
			stranded = currentConnection == null;
			if (!stranded)
			{
				currentConnection.RegisterConnectedCharger( this );
				
				// The direction is taken from movingTowardsNode before that field is replaced by
				// the far node of the new connection.
				directionNormalized = currentConnection.GetDirectionTowardsOtherNode( movingTowardsNode ).normalized;
				movingTowardsNode = currentConnection.GetOtherNode( movingTowardsNode );
				distanceToNode = currentConnection.GetDistanceBetweenNodes();
			}
		}
		else
		{
			// Away from a node, the charger turns back instead of choosing a connection.
			ReverseDirection();
		}
	}
	
	public Vector2 GetDirection()
	{
		return directionNormalized;
	}
	
	public void ClampCharger( ClampNode clampNode )
	{
		clampedToNode = clampNode;
	}
	
	public void UnclampCharger()
	{
		clampedToNode = null;
	}
	
	public void TeleportToNode( Node node )
	{
		movingTowardsNode = node;
		// With distance zero, the next step treats the charger as standing on this node.
		distanceToNode = 0;
		SetPosition( node.GetPosition_Vector2() );
	}
	
	public void ReverseDirection() {
		directionNormalized = -directionNormalized;
		
		if (currentConnection != null && movingTowardsNode != null) {
			movingTowardsNode = currentConnection.GetOtherNode( movingTowardsNode );
			// The remaining distance flips to the other end. For example, on a connection of
			// length 10 with 3 left, the charger now has 7 to go.
			distanceToNode = currentConnection.GetDistanceBetweenNodes() - distanceToNode;
		}
	}
	
	protected virtual void OnTriggerEnter( Collider other )
	{
		if (!IsRunning())
			return;
		
		switch (other.tag)
		{
			case "Charge":
				Charge charge = other.GetComponent<Charge>();
				charge.RegisterCharger( this );
				charges.Add( charge );
				charge.transform.parent = transform;
				PositionCharges();
				SoundManager.PlayDumbSound( SoundManager.collectChargeClip );
				break;
			case "Negative Charger":
			case "Positive Charger":
				Charger otherCharger = other.GetComponent<Charger>();
				// Only one of the pair, the one with the higher y or the same y and a higher x,
				// spawns the bump effect, so a collision makes one effect.
				if ((GetPosition_Vector2().y > otherCharger.GetPosition_Vector2().y) || (GetPosition_Vector2().y == otherCharger.GetPosition_Vector2().y && GetPosition_Vector2().x > otherCharger.GetPosition_Vector2().x))
				{
					ParticleEffectsPool.GetChargersBump(this, otherCharger);
				}
				// The charger reverses only if the other charger is within 90 degrees of its last
				// movement, that is, ahead of it.
				if (Vector2.Angle(otherCharger.GetPosition_Vector2() - GetPosition_Vector2(), lastMovedInDirection) <= 90)
				{
					ReverseDirection();
				}
				break;
		}
	}
	
	//The carried charges sit around the charger, one slot each
	private void PositionCharges()
	{
		for (int i = 0; i < charges.Count; i++)
		{
			charges[i].POSITIONING_ID = i;
			// The slots sit at 45, 135, 225 and 315 degrees; a fifth charge (i = 4) lands at 405
			// degrees, the first slot again.
			float angle = (45f + 90f * i) * Mathf.Deg2Rad;
			charges[i].SetPosition( new Vector3( transform.position.x + Mathf.Cos(angle) * CHARGE_SPACING, 5, transform.position.z + Mathf.Sin(angle) * CHARGE_SPACING ) );
		}
	}
	
	public void RemoveCharge( Charge charge )
	{
		if (charges.Remove( charge ))
		{
			charge.UnregisterCharger( this );
			PositionCharges();
		}
	}
	
	//The number of charges carried: positive for a positive charger, negative for a negative one
	public int GetNumCharges()
	{
		return GetChargeSign() * charges.Count;
	}
	
	//The charge node takes the charges; the charger stays on it, still
	public void FillChargeNode( ChargeNode chargeNode )
	{
		absorbed = true;
		// Loops over a copy, so the loop is not broken if the list changes while charges are
		// decommissioned.
		foreach (Charge charge in new List<Charge>( charges ))
			charge.DecommissionObject();
		
		if (currentConnection)
			currentConnection.UnregisterConnectedCharger(this);
		currentConnection = null;
		
		chargeNode.SetNeededChargeToZero();
		SoundManager.PlayDumbSound( SoundManager.nodeAbsorbingChargeClip );
	}
	
	public Shape GetShape()
	{
		return shape;
	}
	
	public void SetShape( Shape newShape )
	{
		shape = newShape;
		// Any shape other than Square, including Neutral, gets the Circle texture.
		textureMapper.SetTexture( (shape == Shape.Square ? "Square " : "Circle ") + (GetChargeSign() > 0 ? "Positive" : "Negative") + " Charger.png" );
	}
	
	public void SetPosition( Vector2 newPosition )
	{
		SetPosition( new Vector3( newPosition.x, 2, newPosition.y ) );
	}
	
	public void SetPosition( Vector3 newPosition )
	{	
		transform.position = newPosition;	
		
		// Snaps the arrow straight to its angle, unlike the rotation in SetInitialTargetNode.
		if (initialNode != null && movingTowardsNode != null && initialNode.IsHardConnectedTo( movingTowardsNode ))
			directionArrow.SetAngle( DirectionArrow.ConvertDirectionToAngle( initialNode.GetConnectionTo(movingTowardsNode).GetDirectionTowardsOtherNode(initialNode) ) );
	}
	
	public Vector2 GetPosition_Vector2()
	{
		return new Vector2( transform.position.x, transform.position.z );
	}
	
	public virtual void HighlightObject_Editor()
	{
		transform.localScale = Vector3.one * 10f;
		sphereCollider.radius = 0.5f;
	}
	
	public virtual void DehighlightObject_Editor()
	{
		transform.localScale = Vector3.one * 5;
		sphereCollider.radius = 1;
	}
	
	public void CommissionObject()
	{
		enabled = true;
		gameObject.SetActive(true);
	}
	
	public void CommissionObject_Editor()
	{
		gameObject.SetActive(true);
		
		gameObject.layer = LayerMask.NameToLayer("Editor");
		ChargerManager.RegisterCharger( this );
		
		sphereCollider.radius = 1;
	}
	
	public virtual void DecommissionObject()
	{
		// The activeSelf guard makes a second call do nothing.
		if (gameObject.activeSelf)
		{
			foreach (Charge charge in new List<Charge>( charges ))
				charge.DecommissionObject();
			
			enabled = false;
			gameObject.SetActive(false);
			// Parks the inactive object away from the play area.
			transform.position = new Vector3( -50f, -50f, -50f );
			
			initialized = false;
			
			if (currentConnection)
				currentConnection.UnregisterConnectedCharger(this);
			currentConnection = null;
			
			if (clampedToNode)
				clampedToNode.UnregisterClampedCharger(this);
			clampedToNode = null;
			
			if (initialNode != null)
				initialNode.SetInitialCharger( null );
			initialNode = null;
			
			movingTowardsNode = null;
			
			directionNormalized = Vector2.up;
			distanceToNode = 0;
			
			movementFrozen = false;
			absorbed = false;
			stranded = false;
			
			sphereCollider.radius = 0.5f;
			SetShape( Shape.Circle );
			
			directionArrow.DecommissionObject();
			
			gameObject.layer = LayerMask.NameToLayer("Charger");
			ChargerManager.UnregisterCharger( this );
			ObjectPools.ReturnPoolObject(this);
		}
	}
	
	public void DestroySelf()
	{
		Destroy(gameObject);
	}
}
