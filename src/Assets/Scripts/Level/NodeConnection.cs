/*
 * A pooled line between two nodes that positions, scales and rotates itself in the XZ plane and
 * tracks the chargers and predators travelling along it. The player can select and delete it by
 * touch. InitializeNodeConnection stores the node pair, registers the line with both nodes and
 * with NodeConnectionManager, and lays it out. Recalculate lays it out again after the nodes move
 * and dims it when it passes near another node. A first tap highlights the line and shows its
 * rounded length as floating text. A second tap removes it if it is not permanent and carries
 * nothing. A touch that this line does not receive clears the highlight, and DecommissionObject
 * undoes every registration and returns the object to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class NodeConnection : TouchListener, PoolObject 
{
	public VertColorizer colorizer;
	private UVTextureMapper textureMapper;
	private Pair<Node, Node> nodes; //The two nodes at each end of this connection, sorted in alphabetical order (node A, node B).

	private bool highlighted;
	private CapsuleCollider capsuleCollider;
	private float distanceBetweenNodes;
	private bool permaConnection; //If this is true, this connection cannot be removed by the player (there will be no interactive "face" nor will it render as highlighted)

	private FloatingTextAnimator textDistance;

	private Pair<Vector2, Vector2> linePoints = new Pair<Vector2, Vector2>(Vector2.zero, Vector2.zero); //These are the points (in world space) at the end of this connection

	private List<Charger> chargersOnConnection = new List<Charger>();
	private List<Predator> predatorsOnConnection = new List<Predator>();
	
	void Awake()
	{
		// Casts the attached collider, so the GameObject must carry a CapsuleCollider or this
		// throws.
		capsuleCollider = (CapsuleCollider)collider;
		textureMapper = GetComponent<UVTextureMapper>();
		colorizer = GetComponent<VertColorizer>();
	}
	
	public void InitializeNodeConnection(Node node1, Node node2, bool permanent)
	{
		SetNodes(node1, node2);
		SetPermanentConnection(permanent);

		node1.AddConnection(this);
		node2.AddConnection(this);

		linePoints = new Pair<Vector2, Vector2>(nodes.first.GetPosition_Vector2(), nodes.second.GetPosition_Vector2());
		// The wider collider is used everywhere except while editing a level without playtesting.
		PositionNodeConnection(nodes.first.GetPosition_Vector2(), nodes.second.GetPosition_Vector2(), (LevelEditorUI.IsInLevelEditor() && !LevelEditorUI.IsPlaytesting()) ? false : true);

		NodeConnectionManager.RegisterNodeConnection(this);
	}

	public void SwitchSetPermanentConnection()
	{
		SetPermanentConnection(!permaConnection);
	}
	public void SetPermanentConnection(bool permanent)
	{
		if(permanent != permaConnection)
		{
			permaConnection = permanent;
			
			if(permaConnection)
			{
				textureMapper.SetTexture("Permanent Line.png");
			}
			else
			{
				textureMapper.SetTexture("Line.png");
			}
		}
	}
	public bool GetPermanentConnection()
	{
		return permaConnection;
	}

	public void Recalculate()
	{
		linePoints = new Pair<Vector2, Vector2>(nodes.first.GetPosition_Vector2(), nodes.second.GetPosition_Vector2());
		PositionNodeConnection(nodes.first.GetPosition_Vector2(), nodes.second.GetPosition_Vector2());

		nodes.first.ConnectionUpdated(this);
		nodes.second.ConnectionUpdated(this);

		if(IntersectsWithANode())
		{
			colorizer.SetAlpha(0.5f);
		}
		else
		{
			colorizer.SetAlpha(1);
		}
	}
	
	void LateUpdate()
	{
		//Check to see if the player has tapped off of this highlighted connection
		if(highlighted && TouchManager.IsTouching() && !isTouching)
		{
			// This runs when a touch is in progress that this listener is not flagged as touching.
			// It drops the highlight and despawns the length label.
			textDistance.Despawn(); textDistance = null;
			highlighted = false;
			SoundManager.PlayDumbSound(SoundManager.nodeConnectionDeselectClip);
			transform.localScale = new Vector3(1, 1, transform.localScale.z);
		}
	}
	
	public void SetPointPosition(int pointIndex, Vector2 position)
	{
		// Index 0 moves the first end and any other value moves the second. Only the drawn line
		// changes; the stored node pair stays as it was.
		if(pointIndex == 0)
		{
			linePoints.first = position;
		}
		else
		{
			linePoints.second = position;
		}
		PositionNodeConnection(linePoints.first, linePoints.second);
	}
	public void PositionNodeConnection(Vector2 point1, Vector2 point2, bool largeCollider = false)
	{
		distanceBetweenNodes = Vector2.Distance(point1, point2);
		Vector2 directionTowardsPoint2 = (point2 - point1).normalized;

		//Move the line to be centered in between point 1 and point 2
		Vector2 lineCenter = point1 + (directionTowardsPoint2 * distanceBetweenNodes * 0.5f);
		// World Y is fixed at 0, and the 2D y value maps to world Z.
		transform.position = new Vector3(lineCenter.x, 0, lineCenter.y);

		//Set the length of the line
		//The maximum scale of the line is offset by the radii of the two nodes
		if(nodes.second == null)
		{
			transform.localScale = new Vector3(transform.localScale.x, 1, Mathf.Max(1, distanceBetweenNodes));
		}
		else
		{
			// With both nodes present, 3.75 is taken off the length, so points 20 apart give a Z
			// scale of 16.25. The scale never drops below 1.
			transform.localScale = new Vector3(transform.localScale.x, 1, Mathf.Max(1, (distanceBetweenNodes - 3.75f)));
		}

		//Resize capsule collider based on new length of the node connection
		if(largeCollider)
		{
			// For points 30 apart, this branch gives height 25 and radius 0.25, while the small
			// branch gives height 20 and radius about 0.083.
			capsuleCollider.height = Mathf.Max(5, distanceBetweenNodes - 5);
			capsuleCollider.radius = 7.5f / distanceBetweenNodes;
		}
		else
		{
			capsuleCollider.height = Mathf.Max(5, distanceBetweenNodes - 10);
			capsuleCollider.radius = 2.5f / distanceBetweenNodes;
		}

		//Rotate the line to face from point 1 to point 2
		transform.eulerAngles = new Vector3(0, Global.Angle(Vector2.up, directionTowardsPoint2, 0), 0);
	}
	
	public override void OnTouchDown(Vector2 position)
	{
		base.OnTouchDown(position);

		if(highlighted)
		{
			// Removal is refused while the line is permanent or any charger or predator is
			// registered on it. In that case the tap does nothing and the highlight stays.
			if(!permaConnection && chargersOnConnection.Count == 0 && predatorsOnConnection.Count == 0)
			{
				//Removes this node connection
				textDistance.SetText("-" + Mathf.RoundToInt(GetDistanceBetweenNodes()));
				textDistance.StartTransparencyAnimation(1, 0, 0.5f, FloatingTextAnimator.AnimationEase.Linear, 0.5f).StartDespawnTimer(1);
				// A yaw under 180 puts the label on the transform's left side and anything else
				// puts it on the right. The label drifts 10 units further out on that side as it
				// fades.
				if(transform.eulerAngles.y < 180)
				{
					textDistance.StartPositionAnimation(transform.position + (transform.right * -5), transform.position + (transform.right * -15), 1, 
					                                     FloatingTextAnimator.AnimationEase.Linear, 0);
				}
				else
				{
					textDistance.StartPositionAnimation(transform.position + (transform.right * 5), transform.position + (transform.right * 15), 1, 
					                                     FloatingTextAnimator.AnimationEase.Linear, 0);
				}
				
				// The label now despawns on its own timer, so it is released here before
				// DecommissionObject could despawn it at once.
				textDistance = null;

				ParticleEffectsPool.GetNodeConnectionBurst(this);
				DecommissionObject();
				GameTracker.IncrementAction();
			}
		}
		else
		{
			//Highlights this node connection
			textDistance = FloatingTextPool.instance.GetFloatingText(Mathf.RoundToInt(GetDistanceBetweenNodes()).ToString());
			// The label sits 5 units to the side, using the same side rule as removal, and is
			// turned to lie flat along the line.
			if(transform.eulerAngles.y < 180)
			{
				textDistance.SetPosition(transform.position + (transform.right * -5));
				textDistance.transform.eulerAngles = new Vector3(90, transform.eulerAngles.y - 90, 0);
			}
			else
			{
				textDistance.SetPosition(transform.position + (transform.right * 5));
				textDistance.transform.eulerAngles = new Vector3(90, -360 + (transform.eulerAngles.y + 90), 0);
			}

			SoundManager.PlayDumbSound(SoundManager.nodeConnectionSelectClip);
			// Doubling the X scale widens the line as the highlight cue, while Z keeps the length.
			transform.localScale = new Vector3(2, 1, transform.localScale.z);
			highlighted = true;
		}
	}

	public void RegisterConnectedCharger(Charger charger)
	{
		if(!chargersOnConnection.Contains(charger))
		{
			chargersOnConnection.Add(charger);
		}
	}
	public void UnregisterConnectedCharger(Charger charger)
	{
		if(chargersOnConnection.Contains(charger))
		{
			chargersOnConnection.Remove(charger);
		}
	}
	public void RegisterConnectedPredator(Predator predator)
	{
		if(!predatorsOnConnection.Contains(predator))
		{
			predatorsOnConnection.Add(predator);
		}
	}
	public void UnregisterConnectedPredator(Predator predator)
	{
		if(predatorsOnConnection.Contains(predator))
		{
			predatorsOnConnection.Remove(predator);
		}
	}

	public Vector2 GetABVectorDirection()
	{
		return (nodes.second.GetPosition_Vector2() - nodes.first.GetPosition_Vector2()).normalized;
	}
	public Vector2 GetBAVectorDirection()
	{
		return (nodes.first.GetPosition_Vector2() - nodes.second.GetPosition_Vector2()).normalized;
	}

	public void SetNodes(Node node1, Node node2)
	{
		nodes = new Pair<Node, Node>(node1, node2);
	}
	public Pair<Node, Node> GetNodes()
	{
		return nodes;
	}
	public bool HasNode(Node node)
	{
		if(nodes.first == node || nodes.second == node)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns the opposite end, or null if the given node is neither end.
	/// </summary>
	public Node GetOtherNode(Node pairNode)
	{
		if(nodes.first == pairNode)
		{
			return nodes.second;
		}
		else if(nodes.second == pairNode)
		{
			return nodes.first;
		}
		return null;
	}
	
	public float GetDistanceBetweenNodes()
	{
		return distanceBetweenNodes;
	}
	public Vector2 GetDirectionTowardsOtherNode(Node pairNode)
	{
		if(nodes.first == pairNode)
		{
			return GetABVectorDirection();
		}
		else if(nodes.second == pairNode)
		{
			return GetBAVectorDirection();
		}
		return Vector2.zero;
	}

	public bool IntersectsWithANode()
	{
		Node[] allNodes = NodeManager.GetAllNodes_Array();
		Vector3 nodeConnectionA = new Vector3(linePoints.first.x, 0, linePoints.first.y);
		Vector3 nodeConnectionB = new Vector3(linePoints.second.x, 0, linePoints.second.y);

		for(int i = 0; i < allNodes.Length; i++)
		{
			// The connection's own end nodes are skipped. Any other node whose centre lies within
			// 5 units of the segment counts, so a node 4 units off the middle of the line makes
			// Recalculate draw the line at half alpha.
			if(allNodes[i] == nodes.first || allNodes[i] == nodes.second)
			{
				continue;
			}

			Vector3 nodeProjectedPoint = Global.ProjectPointOnLineSegment(nodeConnectionA, nodeConnectionB, allNodes[i].GetPosition_Vector3());

			if(Vector3.Distance(allNodes[i].GetPosition_Vector3(), nodeProjectedPoint) <= 5f)
			{
				return true;
			}
		}

		return false;
	}
	
	public virtual void HighlightObject_Editor()
	{
		transform.localScale = new Vector3(2f, 1, transform.localScale.z);
	}
	public virtual void DehighlightObject_Editor()
	{
		transform.localScale = new Vector3(1f, 1, transform.localScale.z);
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
	}
	public void DecommissionObject()
	{
		enabled = false;

		gameObject.SetActive(false);
		transform.position = new Vector3(-150, -150, -150);
		transform.localScale = new Vector3(1, 1, transform.localScale.z);

		SetPermanentConnection(false);

		// Both ends drop this connection before the pooled fields are reset. The null checks cover
		// a connection that was never given nodes.
		if(nodes.first != null)
			nodes.first.RemoveConnection(this);
		if(nodes.second != null)
			nodes.second.RemoveConnection(this);
			
		NodeConnectionManager.UnregisterNodeConnection(this);
		
		colorizer.SetAlpha(1);
		
		//Decommissions all chargers on this connection
		while(chargersOnConnection.Count > 0)
		{
			// The loop ends only because decommissioning a charger removes it from this list.
			chargersOnConnection[0].DecommissionObject();
		}
		chargersOnConnection.Clear();

		// The pair is replaced with nulls so the pooled object keeps no reference to the old
		// nodes.
		nodes = new Pair<Node, Node>(null, null);
		distanceBetweenNodes = 0;
		// Restores the layer that CommissionObject_Editor switches to "Editor".
		gameObject.layer = LayerMask.NameToLayer("Node Connection");

		if(textDistance != null)
		{
			textDistance.Despawn();
			textDistance = null;
		}
		
		highlighted = false;
		isTouching = false;

		ObjectPools.ReturnPoolObject(this);
	}
	public void DestroySelf()
	{
		GameObject.Destroy(gameObject);
	}
}
