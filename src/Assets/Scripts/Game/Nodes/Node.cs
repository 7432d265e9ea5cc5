/*
 * Represents a graph node on the XZ game board. It owns its list of connections and can carry an
 * initial charger and predator parked on it. The player drags from a node to create a connection,
 * or taps it to flip its rotation direction. While a touch is held, Update grows a pooled preview
 * connection, snaps it to nearby unconnected nodes, fades it when it crosses a node or is over the
 * distance limit, and keeps a floating length label beside it. OnTouchUp commits or discards the
 * preview, and CancelTouch discards it. DecommissionObject resets the node's state before
 * returning it to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class Node : TouchListener, PoolObject {

    #region Constant Fields
    /// <summary>
    /// Message passed to GameTracker.LoseLevel when a charger enters a node of a different shape.
    /// </summary>
    private const string ENTER_NODE_WRONG_SHAPE_LOSE_STING = "Squares and Circles don't mix well.";
    #endregion

    #region Fields
    /// <summary>
    /// Preview connection taken from the pool once a drag passes 6 units; null while no drag is in
    /// progress.
    /// </summary>
    protected NodeConnection draggingConnection;
    /// <summary>
    /// Node the preview currently snaps to, or null while the preview's far end follows the touch.
    /// </summary>
    protected Node draggingNode;
    /// <summary>
    /// True while the preview is drawn at half alpha because it crosses a node or the distance UI
    /// reports over-connection; a faded preview is discarded on release.
    /// </summary>
    protected bool faded;
    protected RaycastHit[] hits;
    protected SphereCollider sphereCollider;
    protected NodeDirectionIndicatorControl directionController;
    protected UVTextureMapper textureMapper;
    /// <summary>
    /// Charger placed on this node in the level setup; it moves with the node, takes the node's
    /// shape and is decommissioned with it.
    /// </summary>
    protected Charger initialCharger;
    protected Predator initialPredator;
    protected List<NodeConnection> connections = new List<NodeConnection>();
    protected Shape nodeShape = Shape.Circle;
    protected ClockDirection rotationDirection = ClockDirection.Clockwise;
    /// <summary>
    /// Floating label showing the preview's rounded length; created with the preview, then animated
    /// out or despawned on release.
    /// </summary>
    private FloatingTextAnimator textDistance;
    #endregion

    #region General Methods

    protected virtual void Awake() {
        // The cast throws if the attached collider is not a SphereCollider, and the indicator
        // lookup needs a child with exactly that name.
        sphereCollider = (SphereCollider) this.collider;
        directionController = transform.Find("Node Direction Indicator Control").GetComponent<NodeDirectionIndicatorControl>();
		textureMapper = GetComponent<UVTextureMapper>();
    }

    public void InitializeNode(Vector2 position, Shape shape, ClockDirection direction) {
        // Registers with NodeManager first, then places the node and pushes shape and direction to
        // the indicator and texture.
        NodeManager.RegisterNode(this);
        SetPosition(position);
        SetNodeShape(shape);
        SetRotationDirection(direction);
    }

	public void SetInitialCharger(Charger charger) {
		this.initialCharger = charger;
	}

	public Charger GetInitialCharger() {
		return initialCharger;
	}

	public void SetInitialPredator(Predator predator) {
		this.initialPredator = predator;
	}

	public Predator GetInitialPredator() {
		return initialPredator;
	}

    public void AddConnection(NodeConnection connection) {
        // Accepts only a connection that references this node and ignores duplicates, so repeated
        // calls add it once.
        if(connection.HasNode(this)) {
            if(!connections.Contains(connection)) {
                connections.Add(connection);
            }
        }
    }

    /// <summary>
    /// Besides dropping the connection, this clears the initial target of the parked charger or
    /// predator when that target was the far end of this connection, so they don't start along a
    /// removed edge.
    /// </summary>
    public void RemoveConnection(NodeConnection connection) {
        if(connections.Contains(connection)) {
            connections.Remove(connection);
        }

		if(initialCharger != null) {
			if(initialCharger.GetInitialTargetNode() == connection.GetOtherNode(this)) {
				initialCharger.SetInitialTargetNode(null);
			}
		}

		if(initialPredator != null) {
			if(initialPredator.GetInitialTargetNode() == connection.GetOtherNode(this)) {
				initialPredator.SetInitialTargetNode(null);
			}
		}
    }

    public List<NodeConnection> GetConnections() {
        return connections;
    }

    /// <summary>
    /// Maps board coordinates onto the XZ plane at height 1: (3, 7) becomes (3, 1, 7).
    /// </summary>
    public void SetPosition(Vector2 newPosition) {
        this.SetPosition(new Vector3(newPosition.x, 1f, newPosition.y));
    }

    /// <summary>
    /// Moving the node makes each attached connection recalculate and carries the parked charger
    /// and predator along, passing them x and z as a 2D point.
    /// </summary>
    public void SetPosition(Vector3 newPosition) {
        transform.position = newPosition;
        foreach(NodeConnection connection in connections) {
            connection.Recalculate();
        }

		if(initialCharger != null) {
			initialCharger.SetPosition(new Vector2(newPosition.x, newPosition.z));
		}

		if(initialPredator != null) {
			initialPredator.SetPosition(new Vector2(newPosition.x, newPosition.z));
		}
    }

    /// <summary>
    /// When the parked charger or predator is aimed at this connection's other end, it is re-seated
    /// at this node's position.
    /// </summary>
    public void ConnectionUpdated(NodeConnection connection) {
		if(initialCharger != null) {
			if(initialCharger.GetInitialTargetNode() == connection.GetOtherNode(this)) {
				initialCharger.SetPosition(GetPosition_Vector2());
			}
		}

		if(initialPredator != null) {
			if(initialPredator.GetInitialTargetNode() == connection.GetOtherNode(this)) {
				initialPredator.SetPosition(GetPosition_Vector2());
			}
		}
    }

    /// <summary>
    /// A charger whose shape differs from the node's loses the level at the node's board position;
    /// equal shapes do nothing here. Subclasses override this for special nodes.
    /// </summary>
    public virtual void OnNodeEnter(Charger charger) {
        if(charger.GetShape() != GetNodeShape()) {
            GameTracker.LoseLevel(ENTER_NODE_WRONG_SHAPE_LOSE_STING, new Vector2(transform.position.x, transform.position.z));
        }
    }

    /// <summary>
    /// Predators have no effect on a plain node.
    /// </summary>
    public virtual void OnNodeEnter(Predator predator) {
    }
    #endregion

    #region TouchListener Methods

    /// <summary>
    /// Per-frame drag handling while this node is touched. The first frame past 6 units creates the
    /// preview; later frames re-aim and snap it and refresh the label.
    /// </summary>
    protected virtual void Update() {
        if(isTouching) {
            // Leaving play or opening the menu mid-drag cancels the drag instead of finishing it.
            if(!GameTracker.GetGameIsActive() || GameMenuUI.IsInMenu()) {
                this.CancelTouch();
                return;
            }

            Vector2 touchWorldPosition = TouchManager.GetTouchPositionConvertedToWorldSpace();
            if(draggingConnection == null) {
                // A drag starts only once the touch is more than 6 world units from the node, so
                // short presses stay taps, handled in OnTouchUp.
                if(Vector2.Distance(this.GetPosition_Vector2(), touchWorldPosition) > 6f) {
                    faded = false;
                    SoundManager.PlayDumbSound(SoundManager.nodeConnectionStartClip);
                    draggingConnection = ObjectPools.GetPoolObject<NodeConnection>();
                    draggingConnection.SetPointPosition(0, new Vector2(this.transform.position.x, this.transform.position.z));
                    draggingConnection.SetPointPosition(1, touchWorldPosition);
                    // A null second node marks the preview as unattached at its far end.
                    draggingConnection.SetNodes(this, null);
                    textDistance = FloatingTextPool.instance.GetFloatingText("X");
                    // The two branches mirror the offset and the yaw so the label lands on the
                    // same side. For example, a connection yaw of 90 gives -5 along right
                    // (0,0,-1), which is +5 on z, with label yaw 0. A yaw of 270 gives +5 along
                    // right (0,0,1), again +5 on z, with label yaw -360+360 = 0.
                    if(draggingConnection.transform.eulerAngles.y < 180f) {
                        textDistance.SetPosition(draggingConnection.transform.position + (draggingConnection.transform.right * -5f));
                        textDistance.transform.eulerAngles = new Vector3(90f, draggingConnection.transform.eulerAngles.y - 90f, 0f);
                    }
                    else {
                        textDistance.SetPosition(draggingConnection.transform.position + (draggingConnection.transform.right * 5f));
                        textDistance.transform.eulerAngles = new Vector3(90f, -360f + (draggingConnection.transform.eulerAngles.y + 90f), 0f);
                    }
                }
            }
            else if(draggingConnection != null) {
                // A snapped node is released only when the touch moves more than 10 units from it,
                // while a new snap needs under 7.5. Between 7.5 and 10 units the current snap is
                // kept unless another node comes within 7.5.
                if(draggingNode != null && Vector2.Distance(touchWorldPosition, draggingNode.GetPosition_Vector2()) > 10f) {
                    draggingNode = null;
                    draggingConnection.SetNodes(this, null);
                }
                // The search starts from the current snap, so that snap survives when nothing lies
                // within 7.5. Any node within 7.5 that is neither this node nor already connected
                // wins if it is closest. Example: a snap at 9 units and another node at 6 means
                // the other node wins; the snap alone at 9 stays.
                Node closestNode = draggingNode;
                Node[] nodes = NodeManager.GetAllNodes_Array();
                float closestNodeDistance = 7.5f;
                foreach(Node otherNode in nodes) {
                    if(otherNode == this || this.IsConnectedTo(otherNode)) {
                        continue;
                    }

                    float distance = Vector2.Distance(touchWorldPosition, otherNode.GetPosition_Vector2());
                    if(distance < closestNodeDistance) {
                        closestNodeDistance = distance;
                        closestNode = otherNode;
                    }
                }

                // Runs every frame while unsnapped, so the preview follows the touch, and once
                // whenever the snap target changes; while snapped to the same node, the preview
                // stays put.
                if(draggingNode == null || draggingNode != closestNode) {
                    draggingNode = closestNode;
                    if(draggingNode) {
                        draggingConnection.SetNodes(this, draggingNode);
                        draggingConnection.PositionNodeConnection(this.GetPosition_Vector2(), draggingNode.GetPosition_Vector2(), false);
                        draggingConnection.SetPointPosition(1, draggingNode.GetPosition_Vector2());
                        bool intersectsWithANode = draggingConnection.IntersectsWithANode();
                        // The candidate length is passed to NodeConnectionManager before
                        // ConnectionDistanceUI.IsOverConnected is read, and that result plus the
                        // node-crossing test decide fading.
                        NodeConnectionManager.SimulateConnectionDistance(Vector2.Distance(this.GetPosition_Vector2(), draggingNode.GetPosition_Vector2()));
                        bool isOverSpecialLevelConnected = ConnectionDistanceUI.IsOverConnected();
                        // Fading changes only on transitions: it drops to alpha .5 when the
                        // preview crosses a node or is over the limit, and returns to 1 only when
                        // both are clear.
                        if(!faded && (intersectsWithANode || isOverSpecialLevelConnected)) {
                            faded = true;
                            draggingConnection.colorizer.SetAlpha(.5f);
                        }
                        else if(faded && !intersectsWithANode && !isOverSpecialLevelConnected) {
                            faded = false;
                            draggingConnection.colorizer.SetAlpha(1f);
                        }
                    }
                    else {
                        draggingConnection.PositionNodeConnection(this.GetPosition_Vector2(), touchWorldPosition, false);
                        draggingConnection.SetPointPosition(1, new Vector2(touchWorldPosition.x, touchWorldPosition.y));
                        bool intersectsWithANode = draggingConnection.IntersectsWithANode();
                        NodeConnectionManager.SimulateConnectionDistance(Vector2.Distance(this.GetPosition_Vector2(), touchWorldPosition));
                        bool isOverSpecialLevelConnected = ConnectionDistanceUI.IsOverConnected();
                        if(!faded && (intersectsWithANode || isOverSpecialLevelConnected)) {
                            faded = true;
                            draggingConnection.colorizer.SetAlpha(.5f);
                        }
                        else if(faded && !intersectsWithANode && !isOverSpecialLevelConnected) { 
                            faded = false;
                            draggingConnection.colorizer.SetAlpha(1f);
                        }
                    }
                }
                else {
                    // Still snapped to the same node: a faded preview is rechecked each frame and
                    // restored once neither condition holds, without re-simulating the distance; a
                    // solid one is left alone.
                    if(faded) {
                        draggingConnection.PositionNodeConnection(this.GetPosition_Vector2(), draggingNode.GetPosition_Vector2(), false);
                        bool intersectsWithANode = draggingConnection.IntersectsWithANode();
                        bool isOverSpecialLevelConnected = ConnectionDistanceUI.IsOverConnected();
                        if(!intersectsWithANode && !isOverSpecialLevelConnected) {
                            faded = false;
                            draggingConnection.colorizer.SetAlpha(1f);
                        }
                    }
                }
                // The label shows the length rounded to a whole unit, e.g. 12.6 shows 13, and is
                // repositioned each drag frame with the same mirroring as above.
                textDistance.SetText(Mathf.RoundToInt(draggingConnection.GetDistanceBetweenNodes()).ToString());
                if(draggingConnection.transform.eulerAngles.y < 180f) {
                    textDistance.SetPosition(draggingConnection.transform.position + (draggingConnection.transform.right * -5f));
                    textDistance.transform.eulerAngles = new Vector3(90f, draggingConnection.transform.eulerAngles.y - 90f, 0f);
                }
                else {
                    textDistance.SetPosition(draggingConnection.transform.position + (draggingConnection.transform.right * 5f));
                    textDistance.transform.eulerAngles = new Vector3(90f, -360f + (draggingConnection.transform.eulerAngles.y + 90f), 0f);
                }
            }
        }
    }

    public override void OnTouchDown(Vector2 position) {
        base.OnTouchDown(position);
    }
    /// <summary>
    /// A snapped, unfaded preview becomes a real connection: its label turns into "+length", drifts
    /// from 5 to 15 units out along the same mirrored side, and the action count goes up. An
    /// unsnapped or faded preview is discarded with the fail sound. A release with no preview
    /// within 5 units of the node is a tap that flips rotation direction, which also counts as an
    /// action.
    /// </summary>
    public override void OnTouchUp(Vector2 position) {
        base.OnTouchUp(position);
        if(draggingConnection != null) {
            if(draggingNode != null) {
                if(!faded) {
                    draggingConnection.InitializeNodeConnection(this, draggingNode, false);
                    textDistance.SetText("+" + Mathf.RoundToInt(draggingConnection.GetDistanceBetweenNodes()));
                    textDistance.StartTransparencyAnimation(1f, 0f, .5f, FloatingTextAnimator.AnimationEase.Linear, .5f).StartDespawnTimer(1f);
                    if(draggingConnection.transform.eulerAngles.y < 180f) {
                        textDistance.StartPositionAnimation(draggingConnection.transform.position + (draggingConnection.transform.right * -5f), draggingConnection.transform.position + (draggingConnection.transform.right * -15f), 1f, FloatingTextAnimator.AnimationEase.Linear, 0f);
                    }
                    else {
                        textDistance.StartPositionAnimation(draggingConnection.transform.position + (draggingConnection.transform.right * 5f), draggingConnection.transform.position + (draggingConnection.transform.right * 15f), 1f, FloatingTextAnimator.AnimationEase.Linear, 0f);
                    }
                    SoundManager.PlayDumbSound(SoundManager.nodeConnectionEndClip);
                    GameTracker.IncrementAction();
                }
                else {
                    textDistance.Despawn();
                    if(draggingNode != null) {
                        ConnectionDistanceUI.BounceText();
                    }
					draggingConnection.DecommissionObject();
                    SoundManager.PlayDumbSound(SoundManager.nodeConnectionFailClip);
                }
            }
            else {
                textDistance.Despawn();
                if(draggingNode != null) {
                    ConnectionDistanceUI.BounceText();
                }
                draggingConnection.DecommissionObject();
                SoundManager.PlayDumbSound(SoundManager.nodeConnectionFailClip);
            }
        }
        else if(Vector2.Distance(position, GetPosition_Vector2()) < 5f) {
            SoundManager.PlayDumbSound(SoundManager.nodeDirectionChangeClip);
            SwitchRotationDirection();
            GameTracker.IncrementAction();
        }
        // This reset runs after both the drag and tap paths, so the next touch starts with no
        // preview, no snap and a simulated distance of 0.
        textDistance = null;
        NodeConnectionManager.SimulateConnectionDistance(0f);
        draggingConnection = null;
        draggingNode = null;
    }

    /// <summary>
    /// Ends the touch by calling the base OnTouchUp directly, skipping this class's commit and tap
    /// logic, then returns any preview and label to their pools.
    /// </summary>
    public void CancelTouch() {
        base.OnTouchUp(Vector3.zero);
        if(textDistance) {
            textDistance.Despawn();
        }
        if(draggingConnection) {
            draggingConnection.DecommissionObject();
        }
        textDistance = null;
        NodeConnectionManager.SimulateConnectionDistance(0f);
        draggingConnection = null;
        draggingNode = null;
    }
    #endregion

    /// <summary>
    /// Virtual so subclasses can count extra nodes as connected; Update uses it to skip snap
    /// candidates.
    /// </summary>
    public virtual bool IsConnectedTo(Node node) {
        return this.IsHardConnectedTo(node);
    }

    /// <summary>
    /// Checks only real edges in the connection list, comparing the far end of each.
    /// </summary>
    public bool IsHardConnectedTo(Node node) {
        foreach(NodeConnection connection in connections) {
            if(connection.GetOtherNode(this) == node) {
                return true;
            }
        }
        return false;
    }

    public Shape GetNodeShape() {
        return this.nodeShape;
    }

    public virtual void SetNodeShape(Shape newShape) {
        // Requesting the current shape returns at once, so the indicator, texture and charger
        // change only on a real change. Only Circle and Square have a texture case; any other
        // shape keeps the previous texture.
        if(newShape == nodeShape) {
            return;
        }
        nodeShape = newShape;
        directionController.SetShape(newShape);
		switch(newShape) {
		case Shape.Circle:
			textureMapper.SetTexture("Circle Node.png");
			break;
		case Shape.Square:
			textureMapper.SetTexture("Square Node.png");
			break;
		}

		if(initialCharger != null) {
			initialCharger.SetShape(newShape);
		}
    }

    public ClockDirection GetRotationDirection() {
        return this.rotationDirection;
    }

    public void SetRotationDirection(ClockDirection newRotationDirection) {
        // Pushes the direction and bounces the indicator even when the direction is unchanged; the
        // indicator itself ignores a repeated direction.
        this.rotationDirection = newRotationDirection;
        directionController.SetDirection(newRotationDirection);
        directionController.BounceDirectionIndicator();
    }

    /// <summary>
    /// Toggles between the two clock directions; any other value is left as it is.
    /// </summary>
    public void SwitchRotationDirection() {
        if(rotationDirection == ClockDirection.Clockwise) {
            this.SetRotationDirection(ClockDirection.CounterClockwise);
        }
        else if(rotationDirection == ClockDirection.CounterClockwise) {
            this.SetRotationDirection(ClockDirection.Clockwise);
        }
    }

    public int GetNumConnections() {
        return connections.Count;
    }

    /// <summary>
    /// Board position: world x and z as a 2D point, with height dropped.
    /// </summary>
    public Vector2 GetPosition_Vector2() {
        return new Vector2(transform.position.x, transform.position.z);
    }

	/// <summary>
	/// Depth becomes the y coordinate; the default of 1 matches the height used by SetPosition.
	/// </summary>
	public Vector3 GetPosition_Vector3(int depth = 1) {
		return new Vector3(transform.position.x, depth, transform.position.z);
	}

    /// <summary>
    /// Picks the connection with the smallest Global.Angle from the given direction. Starting at
    /// 361 lets any smaller angle win, ties keep the earlier connection, and no connections gives
    /// null.
    /// </summary>
    public NodeConnection GetNextConnectionClockwiseFromDirection(Vector2 direction) {
        float smallestAngle = 361f;
        NodeConnection closestNodeConnection = null;
        foreach(NodeConnection connection in connections) {
            float angle = Global.Angle(direction, connection.GetDirectionTowardsOtherNode(this), 360f);
            if(angle < smallestAngle) {
                smallestAngle = angle;
                closestNodeConnection = connection;
            }
        }
        return closestNodeConnection;
    }

    /// <summary>
    /// Mirrors the clockwise search but keeps the largest Global.Angle, starting from -1 and
    /// passing 0 as the third argument; no connections gives null.
    /// </summary>
    public NodeConnection GetNextConnectionCounterClockwiseFromDirection(Vector2 direction) {
        float smallestAngle = -1f;
        NodeConnection closestNodeConnection = null;
        foreach(NodeConnection connection in connections) {
            float angle = Global.Angle(direction, connection.GetDirectionTowardsOtherNode(this), 0f);
            if(angle > smallestAngle) {
                smallestAngle = angle;
                closestNodeConnection = connection;
            }
        }
        return closestNodeConnection;
    }

    /// <summary>
    /// Returns the first connection whose far end is the given node, or null.
    /// </summary>
    public NodeConnection GetConnectionTo(Node node) {
        foreach(NodeConnection nodeConnection in connections) {
            if(nodeConnection.GetOtherNode(this) == node) {
                return nodeConnection;
            }
        }
        return null;
    }

    /// <summary>
    /// The editor highlight doubles the scale from 4 to 8 and halves the collider radius, so the
    /// world collider radius stays 4 (8 × .5 = 4 × 1). The node is raised to height 4, and its
    /// parked pieces highlight with it.
    /// </summary>
    public virtual void HighlightObject_Editor() {
        transform.localScale = Vector3.one * 8f;
        sphereCollider.radius = .5f;
        transform.position = new Vector3(transform.position.x, 4f, transform.position.z);
		if(initialCharger != null) {
			initialCharger.HighlightObject_Editor();
		}
		if(initialPredator != null) {
			initialPredator.HighlightObject_Editor();
		}
    }

    public virtual void DehighlightObject_Editor() {
        transform.localScale = Vector3.one * 4f;
        sphereCollider.radius = 1f;
        transform.position = new Vector3(transform.position.x, 1f, transform.position.z);
		if(initialCharger != null) {
			initialCharger.DehighlightObject_Editor();
		}
		if(initialPredator != null) {
			initialPredator.DehighlightObject_Editor();
		}
    }

    /// <summary>
    /// Runtime activation sets the collider radius to 1.5, larger than the radius 1 used by the
    /// editor and decommission paths.
    /// </summary>
    public void CommissionObject() {
        this.enabled = true;
        sphereCollider.radius = 1.5f;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Editor placement moves the node to the Editor layer and registers it; DecommissionObject
    /// restores the Node layer.
    /// </summary>
    public virtual void CommissionObject_Editor() {
        gameObject.SetActive(true);
        gameObject.layer = LayerMask.NameToLayer("Editor");
        NodeManager.RegisterNode(this);
    }

    /// <summary>
    /// Tears the node down before pooling it: unregisters, hides and parks it at (-50,-50,-50),
    /// drops connections, parked pieces, drag state and label, and resets shape, direction and
    /// layer. ReturnPoolObject comes last, so the node is reset before it can be reused.
    /// </summary>
    public virtual void DecommissionObject() {
        NodeManager.UnregisterNode(this);
        this.enabled = false;
        gameObject.SetActive(false);
        transform.position = new Vector3(-50f, -50f, -50f);
        sphereCollider.radius = 1f;
        // The loop always reads index 0, so it ends only if each connection's DecommissionObject
        // removes that connection from this list.
        while(connections.Count > 0) {
            connections[0].DecommissionObject();
        }
		if(initialCharger != null) {
			initialCharger.DecommissionObject();
		}
		if(initialPredator != null) {
			initialPredator.DecommissionObject();
		}
		initialCharger = null;
		initialPredator = null;
        // Runs after initialCharger is cleared, so the reset shape is not pushed onto the charger
        // just decommissioned.
        SetNodeShape(Shape.Circle);
        SetRotationDirection(ClockDirection.Clockwise);
        if(draggingConnection) {
            draggingConnection.DecommissionObject();
        }
        draggingConnection = null;
        draggingNode = null;
        // isTouching is cleared directly rather than through OnTouchUp, so no commit or tap logic
        // runs for a node being pooled.
        isTouching = false;
        if(textDistance != null) {
            textDistance.Despawn();
            textDistance = null;
        }
        gameObject.layer = LayerMask.NameToLayer("Node");
        ObjectPools.ReturnPoolObject(this);
    }

    /// <summary>
    /// Destroys the GameObject outright instead of returning it to the pool.
    /// </summary>
    public void DestroySelf() {
        Object.Destroy(gameObject);
    }
}
