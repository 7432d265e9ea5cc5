/*
 * Pooled enemy that travels along connections between Nodes at 10 units per second on the y=2
 * plane. Initialization places it on a start node and registers it with the connection toward a
 * target node. Each FixedUpdate moves it along that connection. On reaching a node it calls
 * OnNodeEnter, picks the next connection by that node's clock direction and spends any leftover
 * distance there. A ClampNode or StopMovement halts it, and touching a charger loses the level.
 * Editor methods set its start and target nodes and turn the direction arrow to preview its
 * heading.
 */
using UnityEngine;

public class Predator : MonoBehaviour, PoolObject
{
	protected Node initialNode;
	protected NodeConnection currentConnection;
	protected Node movingTowardsNode;
	protected Vector2 directionNormalized;
	/// <summary>
	/// Distance still to travel along the current connection to movingTowardsNode; when it reaches
	/// 0, FixedUpdate handles the node.
	/// </summary>
	protected float distanceToNode;
	
	protected bool initialized;
	protected bool movementFrozen;
	/// <summary>
	/// The direction actually last travelled; predator collisions use it even after
	/// directionNormalized has changed.
	/// </summary>
	protected Vector2 lastMovedInDirection = Vector2.zero;
	
	protected float moveSpeed = 10f;
	
	protected DirectionArrow directionArrow;
	protected ClampNode clampedToNode;
	protected SphereCollider sphereCollider;
	
	private const string PREDATOR_IMPACT_LOSE_STING = "Try not to let the Predators touch any of the Chargers.";
	
	void Awake() {
		directionArrow = transform.Find("Direction Arrow Normalizer/Direction Arrow Axis").GetComponent<DirectionArrow>();
		sphereCollider = (SphereCollider) collider;
	}
	
	public void InitializePredator( Vector2 position, Node initialTargetNode )
	{
		// Snaps the given position to the nearest node.
		InitializePredator( NodeManager.GetClosestNodeToPosition(position), initialTargetNode );
	}
	
	public void InitializePredator( Node initialNode, Node initialTargetNode )
	{
		// If either node is missing, the predator goes straight back to the pool instead of
		// starting.
		if (initialNode == null || initialTargetNode == null) {
			DecommissionObject();
			return;
		}
		PredatorManager.RegisterPredator( this );
		
		initialized = true;
		
		this.initialNode = initialNode;
		Vector2 nodePosition = initialNode.GetPosition_Vector2();
		transform.position = new Vector3( nodePosition.x, 2, nodePosition.y );
		
		currentConnection = initialNode.GetConnectionTo( initialTargetNode );
		// Without a connection between the nodes, the target stays null and the distance is 0. The
		// first FixedUpdate then moves nothing, skips OnNodeEnter, and UpdateDirection
		// decommissions the predator.
		if (currentConnection != null)
		{
			currentConnection.RegisterConnectedPredator( this );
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
		
		// The target is cleared first so the arrow fades out and no target is left that may not
		// connect to the new start node.
		SetInitialTargetNode( null );
		
		if (initialNode != null)
			initialNode.SetInitialPredator(null);
		
		initialNode = newNode;
		newNode.SetInitialPredator( this );
		SetPosition( newNode.GetPosition_Vector2() );
	}
	
	public Node GetInitialNode()
	{
		return initialNode;
	}
	
	/// <summary>
	/// Editor target selection. A node not hard-connected to the start node is ignored. The arrow
	/// fades in only when going from no target to a target.
	/// </summary>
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
	
	void FixedUpdate()
	{
		if (!initialized)
			return;
		
		if (clampedToNode == null && !movementFrozen)
		{
			// For example, with a 0.02 s physics step the predator moves 0.2 units.
			float amountToMove = Time.fixedDeltaTime * moveSpeed;
			Move( ref amountToMove );
		
			// Leftover movement carries over. If 0.2 is to be moved but only 0.05 remains, Move
			// uses 0.05, and the remaining 0.15 is spent on the next connection after
			// UpdateDirection.
			if (distanceToNode <= 0)
			{
				if (movingTowardsNode != null)
					movingTowardsNode.OnNodeEnter( this );
				UpdateDirection();
				
				// If clampedToNode was set during the node handling, the leftover movement is
				// dropped and the clamp node is given the direction to release toward.
				if (clampedToNode == null)
					Move( ref amountToMove );
				else
					clampedToNode.SetClampReleaseDirection( directionNormalized );
			}
		}
	}
	
	void Move( ref float amountToMove )
	{
		if (amountToMove > 0)
		{
			// Movement never passes the node, so distanceToNode stays at or above 0.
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
				currentConnection.UnregisterConnectedPredator(this);
			
			if (movingTowardsNode == null)
			{
				DecommissionObject();
				return;
			}
			else if (movingTowardsNode.GetRotationDirection() == ClockDirection.Clockwise)
				currentConnection = movingTowardsNode.GetNextConnectionClockwiseFromDirection(-directionNormalized);
			else if (movingTowardsNode.GetRotationDirection() == ClockDirection.CounterClockwise)
				currentConnection = movingTowardsNode.GetNextConnectionCounterClockwiseFromDirection(-directionNormalized);
			
			// At a dead end, direction and distance become zero. The predator stays at the node
			// and repeats the node handling every physics step.
			if (currentConnection == null)
			{
				directionNormalized = Vector2.zero;
				distanceToNode = 0;
			}
			else
			{
				currentConnection.RegisterConnectedPredator( this );
				
				// The direction is computed before movingTowardsNode is replaced, because it is
				// measured from the node just reached.
				directionNormalized = currentConnection.GetDirectionTowardsOtherNode( movingTowardsNode ).normalized;
				movingTowardsNode = currentConnection.GetOtherNode( movingTowardsNode );
				distanceToNode = currentConnection.GetDistanceBetweenNodes();
			}
		}
		else
		{
			ReverseDirection();
		}
	}
	
	public Vector2 GetDirection()
	{
		return directionNormalized;
	}
	
	public Vector2 GetLastMovedInDirection()
	{
		return lastMovedInDirection;
	}
	
	public void ClampPredator( ClampNode clampNode )
	{
		clampedToNode = clampNode;
	}
	
	public void UnclampPredator()
	{
		clampedToNode = null;
	}
	
	public void TeleportToNode( Node node )
	{
		movingTowardsNode = node;
		distanceToNode = 0;
		transform.position = node.GetPosition_Vector3();
	}
	
	public void ReverseDirection() {
		directionNormalized = -directionNormalized;
		
		if (currentConnection != null && movingTowardsNode != null) {
			movingTowardsNode = currentConnection.GetOtherNode( movingTowardsNode );
			// The target switches to the other end and the distance becomes the remaining part.
			// For a connection of length 8 with 3 left, it becomes 5 back to the node it came
			// from.
			distanceToNode = currentConnection.GetDistanceBetweenNodes() - distanceToNode;
		}
	}
	
	protected virtual void OnTriggerEnter( Collider other )
	{
		switch (other.tag)
		{
			case "Negative Charger":
				GameTracker.LoseLevel( PREDATOR_IMPACT_LOSE_STING, new Vector2( transform.position.x, transform.position.z ) );
				break;
			case "Positive Charger":
				GameTracker.LoseLevel( PREDATOR_IMPACT_LOSE_STING, new Vector2( transform.position.x, transform.position.z ) );
				break;
			case "Predator":
				Predator otherPredator = other.GetComponent<Predator>();
				// Only one of the two colliding predators spawns the bump effect: the one with the
				// greater y, or the greater x when y is equal.
				if ((GetPosition_Vector2().y > otherPredator.GetPosition_Vector2().y) || (GetPosition_Vector2().y == otherPredator.GetPosition_Vector2().y && GetPosition_Vector2().x > otherPredator.GetPosition_Vector2().x))
				{
					ParticleEffectsPool.GetChargersBump(this, otherPredator);
					
				}
				// The predator reverses only if the other one lies within 90 degrees of its last
				// movement, meaning it was heading toward it; a predator hit from behind keeps
				// going.
				if (Vector2.Angle(otherPredator.GetPosition_Vector2() - GetPosition_Vector2(), GetLastMovedInDirection()) <= 90)
				{
					ReverseDirection();
				}
				break;
		}
	}
	
	public void SetPosition( Vector2 newPosition )
	{
		SetPosition( new Vector3( newPosition.x, 2, newPosition.y ) );
	}
	
	public void SetPosition( Vector3 newPosition )
	{	
		transform.position = newPosition;	
		
		// Keeps the arrow pointing at the target after the predator is moved in the editor.
		if (movingTowardsNode != null)
			directionArrow.SetAngle( DirectionArrow.ConvertDirectionToAngle( initialNode.GetConnectionTo(movingTowardsNode).GetDirectionTowardsOtherNode(initialNode) ) );
	}
	
	public Vector2 GetPosition_Vector2()
	{
		return new Vector2( transform.position.x, transform.position.z );
	}
	
	public Vector3 GetPosition_Vector3( int depth = 2 )
	{
		return new Vector3( transform.position.x, depth, transform.position.z );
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
		PredatorManager.RegisterPredator( this );
		
		sphereCollider.radius = 1;
	}
	
	public virtual void DecommissionObject()
	{
		// Runs only while the object is active, so a second call does not clean up or return it to
		// the pool again.
		if (gameObject.activeSelf)
		{
			enabled = false;
			gameObject.SetActive(false);
			transform.position = new Vector3( -50f, -50f, -50f );
			
			initialized = false;
			
			// The predator is unregistered from its connection and start node before the
			// references are cleared, so neither keeps pointing at a pooled object.
			if (currentConnection)
				currentConnection.UnregisterConnectedPredator(this);
			
			currentConnection = null;
			if (initialNode != null)
				initialNode.SetInitialPredator( null ); 
			initialNode = null;
			
			movingTowardsNode = null;
			
			directionNormalized = Vector2.up;
			distanceToNode = 0;
			
			clampedToNode = null;
			
			movementFrozen = false;
			
			sphereCollider.radius = 0.5f;
			
			directionArrow.DecommissionObject();
			
			gameObject.layer = LayerMask.NameToLayer("Predator");
			PredatorManager.UnregisterPredator( this );
			ObjectPools.ReturnPoolObject(this);
		}
	}
	
	public void DestroySelf()
	{
		Destroy(gameObject);
	}
}
