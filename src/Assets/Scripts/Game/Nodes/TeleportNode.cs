/*
 * A node linked to a partner teleport node. Chargers and predators entering it are warped to the
 * partner when the partner has at least one connection. The partner counts as connected, so
 * dragging never snaps to it. Shape changes are mirrored to the partner, and tapping the node
 * pings it.
 */
using UnityEngine;

public class TeleportNode : Node {

    #region Fields
    private TeleportNode pairNode;
    #endregion

    #region General Methods
    public TeleportNode() {
    }

    public void InitializeTeleportNode(Vector2 position, TeleportNode pairNode, Shape shape, ClockDirection direction) {
        InitializeNode(position, shape, direction);
        this.pairNode = pairNode;
    }
    #endregion

    #region Node Methods
    public override void OnNodeEnter(Charger charger) {
        base.OnNodeEnter(charger);
        if(pairNode != null && pairNode.GetNumConnections() > 0) {
            SoundManager.PlayDumbSound(SoundManager.teleportNodeWarpClip);
            charger.TeleportToNode(pairNode);
        }
    }

	public override void OnNodeEnter(Predator predator) {
		base.OnNodeEnter(predator);
		if(pairNode != null && pairNode.GetNumConnections() > 0) {
			SoundManager.PlayDumbSound(SoundManager.teleportNodeWarpClip);
			predator.TeleportToNode(pairNode);
		}
	}

    public override bool IsConnectedTo(Node node) {
        if(pairNode == node) {
            return true;
        }
        return base.IsConnectedTo(node);
    }
    #endregion

    /// <summary>
    /// Clearing pairNode before calling the old partner means that partner's recursive call back
    /// finds nothing to clear and stops. A direct connection to the new partner is then
    /// decommissioned, stopping at the first match, and the partner adopts this node's shape. Only
    /// this side's pairNode is set here.
    /// </summary>
    public void SetTeleportNode(TeleportNode node) {
        if(pairNode != null) {
            TeleportNode oldPairNode = pairNode;
            pairNode = null;
            oldPairNode.SetTeleportNode(null);
        }
        if(node != null) {
            foreach(NodeConnection connection in connections) {
                if(connection.GetOtherNode(this) == node) {
                    connection.DecommissionObject();
                    break;
                }
            }
        }
        pairNode = node;
        if(pairNode) {
            pairNode.SetNodeShape(GetNodeShape());
        }
    }

    public override void OnTouchDown(Vector2 position) {
        base.OnTouchDown(position);
    }

    public override void OnTouchUp(Vector2 position) {
        base.OnTouchUp(position);
        // A tap within 5 units pings the partner, in addition to the direction flip done by the
        // base release logic.
        if(Vector2.Distance(position, this.GetPosition_Vector2()) < 5f) {
            ParticleEffectsPool.GetTeleportNodePing(pairNode);
        }
    }

    public TeleportNode GetTeleportNode() {
        return this.pairNode;
    }

    /// <summary>
    /// Mirroring to the partner ends after one round trip: the partner calls back with the same
    /// shape, which hits the early return.
    /// </summary>
    public override void SetNodeShape(Shape newShape) {
        if(newShape == nodeShape) {
            return;
        }
        nodeShape = newShape;
        directionController.SetShape(newShape);
		switch(newShape) {
		case Shape.Circle:
			textureMapper.SetTexture("Circle Teleport Node.png");
			break;
		case Shape.Square:
			textureMapper.SetTexture("Square Teleport Node.png");
			break;
		}
        if(pairNode != null) {
            pairNode.SetNodeShape(newShape);
        }
        if(initialCharger != null) {
			initialCharger.SetShape(newShape);
        }
    }

    public override void HighlightObject_Editor() {
        base.HighlightObject_Editor();
        if(pairNode != null) {
            pairNode.transform.localScale = Vector3.one * 8f;
        }
    }

    public override void DehighlightObject_Editor() {
        base.DehighlightObject_Editor();
        if(pairNode != null) {
            pairNode.transform.localScale = Vector3.one * 4f;
        }
    }

    /// <summary>
    /// Unpairs before the base teardown, so the partner no longer refers to a node that is going
    /// back to the pool.
    /// </summary>
    public override void DecommissionObject() {
        if(pairNode != null) {
            pairNode.SetTeleportNode(null);
			pairNode = null;
        }
        base.DecommissionObject();
    }
}
