/*
 * Turns touches on the level editor's 150 by 100 play area into placing, dragging and selecting
 * level objects, and backs the select panel's buttons that nudge, reshape, rotate, pair, re-target
 * or remove the held object. The tool in selectedItem and one per-type reference form the
 * selection: SetSelectedObject clears every reference and may hold a new object, and a world touch
 * with a tool set but nothing held creates a new pooled object. A world touch runs OnTouchDown,
 * then OnTouchDrag, then OnTouchUp, sharing ignoreTouch, selectedItemDislodged and those
 * references, and an accepted release refreshes the panel and returns to the Select tool. Buttons
 * stamp interceptedTouchDownTime so that frame's world touch is ignored, add dragDelegate handlers
 * for hold-to-repeat, and arm specialActionDelegate so the next world touch picks a target node.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class LevelEditorSelectionManager : TouchListener
{
	/// <summary>
	/// Set by Awake. Every static handler that uses it checks it for null first, so button
	/// callbacks do nothing while no instance exists.
	/// </summary>
	public static LevelEditorSelectionManager instance;

	/// <summary>
	/// The active editor tool. It decides which of the per-type references below the touch methods
	/// and button handlers read or change, and which select panel gets refreshed.
	/// </summary>
	private LevelEditorUI.EditorTool selectedItem;

	/// <summary>
	/// Position of the held object at touch down; for a newly created object this equals the touch
	/// point. OnTouchDrag measures the finger's distance from it to decide when an existing object
	/// comes loose.
	/// </summary>
	private Vector2 baseSelectedItemPosition;

	/// <summary>
	/// False while an existing object is anchored; drag and release move a free object only once
	/// this is true. New objects start true so they follow the finger at once, and OnTouchDrag sets
	/// it after a time or distance threshold.
	/// </summary>
	private bool selectedItemDislodged;

	/// <summary>
	/// Time.time of the last accepted world touch down, the start of the 0.35 second hold that
	/// dislodges an anchored object.
	/// </summary>
	private float selectedItemTouchTime;

	/// <summary>
	/// Time.time of the last button press. Equality with the current Time.time marks this frame's
	/// world touch as taken by the UI, and the difference gives the 0.75 second delay before
	/// hold-to-repeat starts.
	/// </summary>
	private float interceptedTouchDownTime;

	/// <summary>
	/// Set on touch down when the world touch must not edit anything. It makes OnTouchDrag skip
	/// tool handling and OnTouchUp skip finalizing, and OnTouchUp clears it, so it lasts exactly
	/// one touch.
	/// </summary>
	private bool ignoreTouch;

	/// <summary>
	/// Hold-to-repeat handlers added by a button's press and removed by its release. OnTouchDrag
	/// invokes them before checking ignoreTouch, which lets a held button keep repeating although
	/// its own world touch is ignored.
	/// </summary>
	private LevelEditorSelectionManager.TouchDelegate dragDelegate;

	/// <summary>
	/// One-shot action that the next world touch down runs instead of tool handling; each handler
	/// added here removes itself when it runs. While it is non-null, SetSelectedObject leaves the
	/// selection unchanged, so the pending action keeps its subject.
	/// </summary>
	private LevelEditorSelectionManager.TouchDelegate specialActionDelegate;

	/// <summary>
	/// Held object for the Charge tool; null means the next world touch with this tool creates a
	/// new one. The fields down to predator follow the same rule for their own tools.
	/// </summary>
	private Charge charge;

	private NodeConnection nodeConnection;

	private Node node;

	private ChargeNode chargeNode;

	private TeleportNode teleportNode;

	private ClampNode clampNode;

	private PolymorphNode polymorphNode;

	private PositiveCharger positiveCharger;

	private NegativeCharger negativeCharger;

	private Predator predator;

	/// <summary>
	/// Node a connection being drawn starts from, taken on touch down as the node closest to the
	/// touch.
	/// </summary>
	private Node nodeConnectionStartNode;

	/// <summary>
	/// Node the drawn connection currently snaps to, or null while its free end follows the finger.
	/// It persists between drag calls, which gives the snap its hysteresis.
	/// </summary>
	private Node nodeConnectionEndNode;

	/// <summary>
	/// Whether the drawn connection is shown at half alpha because it crosses a node; tracked so
	/// the alpha is only written when that state flips.
	/// </summary>
	private bool faded;

	/// <summary>
	/// Nodes a charger or predator may sit on, rebuilt on each touch down with those tools: all
	/// nodes minus the initial nodes of chargers and predators, except that a held object's own
	/// node is left in. OnTouchDrag snaps to the nearest entry.
	/// </summary>
	private List<Node> untakenNodes;

	/// <summary>
	/// Registers this component as the shared instance; a later Awake on another instance replaces
	/// it.
	/// </summary>
	private void Awake()
	{
		LevelEditorSelectionManager.instance = this;
	}

	/// <summary>
	/// Called from button presses. Time.time holds one value for a whole frame, so OnTouchDown sees
	/// the match only when this stamp was made earlier in the same frame.
	/// </summary>
	public static void UIInterceptedTouchDown()
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			LevelEditorSelectionManager.instance.interceptedTouchDownTime = Time.time;
		}
	}

	/// <summary>
	/// True only during the frame in which a button reported a press, and false when there is no
	/// instance.
	/// </summary>
	public static bool IsTouchIntercepted()
	{
		return LevelEditorSelectionManager.instance != null && LevelEditorSelectionManager.instance.interceptedTouchDownTime == Time.time;
	}

	/// <summary>
	/// Precedence on a world touch down: a touch the UI took this frame is ignored; otherwise a
	/// pending special action runs and consumes the touch; otherwise the current tool grabs its
	/// held object or creates a new one at the touch. Paths that must not lead to drag or release
	/// editing set ignoreTouch.
	/// </summary>
	public override void OnTouchDown(Vector2 touchPosition)
	{
		base.OnTouchDown(touchPosition);
		// Exact float equality is intended: both sides are the same frame's Time.time when a
		// button was pressed in this frame.
		if (this.interceptedTouchDownTime == Time.time)
		{
			this.ignoreTouch = true;
		}
		else if (this.specialActionDelegate != null)
		{
			// The armed handler unregisters itself, so it fires once; the touch is then consumed
			// so drag and release do not also edit with the current tool.
			this.specialActionDelegate();
			this.ignoreTouch = true;
		}
		else
		{
			this.selectedItemTouchTime = Time.time;
			// The select panel stays hidden for the length of the touch; an accepted release
			// slides it back in.
			LevelEditorUI.SlideOutSelectPanel();
			switch (this.selectedItem)
			{
			// A world touch with the Select tool edits nothing and is consumed.
			case LevelEditorUI.EditorTool.Select:
				this.ignoreTouch = true;
				LevelEditorUI.SlideOutSelectPanel();
				break;
			case LevelEditorUI.EditorTool.Charge:
				// An existing charge starts anchored so a quick tap selects it without moving it.
				// A missing one is taken from the pool at the touch, at height 5, and is dislodged
				// at once so it follows the finger.
				this.selectedItemDislodged = false;
				if (this.charge == null)
				{
					this.charge = ObjectPools.GetPoolObject_Editor<Charge>();
					// Touch x and y map onto world x and z; the middle component is the object's
					// height, 5 for charges and 1 for node types.
					this.charge.transform.position = new Vector3(touchPosition.x, 5f, touchPosition.y);
					this.charge.HighlightObject_Editor();
					this.selectedItemDislodged = true;
					// Adding an object changes the level, so UncertifyTrophies runs; every edit
					// path in this class calls it the same way.
					LevelEditorUI.UncertifyTrophies();
				}
				// For a new charge this is the touch point itself, so the distance test in
				// OnTouchDrag starts from zero.
				this.baseSelectedItemPosition = this.charge.GetPosition_Vector2();
				break;
			case LevelEditorUI.EditorTool.NodeConnection:
				// Each new drawing starts unfaded; selectedItemDislodged is set but the connection
				// drag never reads it.
				this.faded = false;
				this.selectedItemDislodged = true;
				// With no connection held a new one is drawn from the node nearest the touch. With
				// one held, the tap only shows its panel and is consumed, so the tool is not
				// switched on release.
				if (this.nodeConnection == null)
				{
					this.nodeConnectionStartNode = NodeManager.GetClosestNodeToPosition(touchPosition);
					// Cleared so an end node left from an earlier drawing is not reused.
					this.nodeConnectionEndNode = null;
					// When no start node is found the touch is consumed and no connection is
					// created, which also keeps OnTouchDrag away from the null connection.
					if (this.nodeConnectionStartNode == null)
					{
						this.ignoreTouch = true;
						LevelEditorUI.SlideOutSelectPanel();
					}
					else
					{
						this.nodeConnection = ObjectPools.GetPoolObject_Editor<NodeConnection>();
						this.nodeConnection.HighlightObject_Editor();
						// The new connection runs from the start node to the finger with no end
						// node yet; point 0 stays on the start node and OnTouchDrag moves point 1.
						this.nodeConnection.PositionNodeConnection(this.nodeConnectionStartNode.GetPosition_Vector2(), touchPosition, false);
						this.nodeConnection.SetPointPosition(0, this.nodeConnectionStartNode.GetPosition_Vector2());
						this.nodeConnection.SetPointPosition(1, new Vector2(touchPosition.x, touchPosition.y));
						this.nodeConnection.SetNodes(this.nodeConnectionStartNode, null);
					}
				}
				else
				{
					// The panel slid out at the start of this touch is slid back in with the held
					// connection's details.
					LevelEditorUI.UpdateSelectPanel_NodeConnection(this.nodeConnection);
					this.ignoreTouch = true;
					LevelEditorUI.SlideInSelectPanel();
				}
				break;
			// Node, ChargeNode, TeleportNode, ClampNode and PolymorphNode share the Charge case's
			// pattern: anchor an existing object or create a dislodged one at height 1, then
			// record its position.
			case LevelEditorUI.EditorTool.Node:
				this.selectedItemDislodged = false;
				if (this.node == null)
				{
					this.node = ObjectPools.GetPoolObject_Editor<Node>();
					this.node.transform.position = new Vector3(touchPosition.x, 1f, touchPosition.y);
					this.node.HighlightObject_Editor();
					this.selectedItemDislodged = true;
					LevelEditorUI.UncertifyTrophies();
				}
				this.baseSelectedItemPosition = this.node.GetPosition_Vector2();
				break;
			case LevelEditorUI.EditorTool.ChargeNode:
				this.selectedItemDislodged = false;
				if (this.chargeNode == null)
				{
					this.chargeNode = ObjectPools.GetPoolObject_Editor<ChargeNode>();
					this.chargeNode.transform.position = new Vector3(touchPosition.x, 1f, touchPosition.y);
					this.chargeNode.HighlightObject_Editor();
					this.selectedItemDislodged = true;
					LevelEditorUI.UncertifyTrophies();
				}
				this.baseSelectedItemPosition = this.chargeNode.GetPosition_Vector2();
				break;
			case LevelEditorUI.EditorTool.TeleportNode:
				this.selectedItemDislodged = false;
				if (this.teleportNode == null)
				{
					this.teleportNode = ObjectPools.GetPoolObject_Editor<TeleportNode>();
					this.teleportNode.transform.position = new Vector3(touchPosition.x, 1f, touchPosition.y);
					this.teleportNode.HighlightObject_Editor();
					this.selectedItemDislodged = true;
					LevelEditorUI.UncertifyTrophies();
				}
				this.baseSelectedItemPosition = this.teleportNode.GetPosition_Vector2();
				break;
			case LevelEditorUI.EditorTool.ClampNode:
				this.selectedItemDislodged = false;
				if (this.clampNode == null)
				{
					this.clampNode = ObjectPools.GetPoolObject_Editor<ClampNode>();
					this.clampNode.transform.position = new Vector3(touchPosition.x, 1f, touchPosition.y);
					this.clampNode.HighlightObject_Editor();
					this.selectedItemDislodged = true;
					LevelEditorUI.UncertifyTrophies();
				}
				this.baseSelectedItemPosition = this.clampNode.GetPosition_Vector2();
				break;
			case LevelEditorUI.EditorTool.PolymorphNode:
				this.selectedItemDislodged = false;
				if (this.polymorphNode == null)
				{
					this.polymorphNode = ObjectPools.GetPoolObject_Editor<PolymorphNode>();
					this.polymorphNode.transform.position = new Vector3(touchPosition.x, 1f, touchPosition.y);
					this.polymorphNode.HighlightObject_Editor();
					this.selectedItemDislodged = true;
					LevelEditorUI.UncertifyTrophies();
				}
				this.baseSelectedItemPosition = this.polymorphNode.GetPosition_Vector2();
				break;
			// Chargers and predators sit on nodes, not at free positions; they are placed by
			// snapping to the nearest free node, and the dislodged flag set here is not read for
			// them.
			case LevelEditorUI.EditorTool.PositiveCharger:
				this.selectedItemDislodged = true;
				// No charger held: build the free-node list and create a new charger on the free
				// node nearest the touch.
				if (this.positiveCharger == null)
				{
					this.untakenNodes = NodeManager.GetAllNodes_ClonedList();
					// Nodes where any charger or predator starts are removed, so the new charger
					// is not put on a node already in use.
					foreach (Charger charger in ChargerManager.GetAllChargers_List())
					{
						Node initialNode = charger.GetInitialNode();
						if (initialNode != null && this.untakenNodes.Contains(initialNode))
						{
							this.untakenNodes.Remove(initialNode);
						}
					}
					foreach (Predator predator in PredatorManager.GetAllPredators_List())
					{
						Node initialNode = predator.GetInitialNode();
						if (initialNode != null && this.untakenNodes.Contains(initialNode))
						{
							this.untakenNodes.Remove(initialNode);
						}
					}
					// Linear nearest search. A null closestNode makes the first node the seed, so
					// the initial 0 distance is never compared; the strict less-than keeps the
					// earlier node on ties. Example: nodes at distances 4, 2, 3 give the node at
					// 2.
					Node closestNode = null;
					float closestDistance = 0f;
					foreach (Node untakenNode in this.untakenNodes)
					{
						float distance = Vector2.Distance(untakenNode.GetPosition_Vector2(), touchPosition);
						if (closestNode == null || distance < closestDistance)
						{
							closestDistance = distance;
							closestNode = untakenNode;
						}
					}
					// No free node (every node taken, or no nodes): the touch is consumed, which
					// keeps the drag branch from using the null positiveCharger.
					if (closestNode == null)
					{
						this.ignoreTouch = true;
					}
					else
					{
						this.positiveCharger = ObjectPools.GetPoolObject_Editor<PositiveCharger>();
						this.positiveCharger.HighlightObject_Editor();
						this.positiveCharger.SetInitialNode(closestNode);
						LevelEditorUI.UncertifyTrophies();
					}
				}
				else
				{
					// A charger is held: only the free list is rebuilt, with the held charger
					// skipped in the exclusion loop so its current node stays available. It does
					// not move on press; OnTouchDrag relocates it.
					this.untakenNodes = NodeManager.GetAllNodes_ClonedList();
					foreach (Charger charger in ChargerManager.GetAllChargers_List())
					{
						if (charger != this.positiveCharger)
						{
							Node initialNode = charger.GetInitialNode();
							if (initialNode != null && this.untakenNodes.Contains(initialNode))
							{
								this.untakenNodes.Remove(initialNode);
							}
						}
					}
					foreach (Predator predator in PredatorManager.GetAllPredators_List())
					{
						Node initialNode = predator.GetInitialNode();
						if (initialNode != null && this.untakenNodes.Contains(initialNode))
						{
							this.untakenNodes.Remove(initialNode);
						}
					}
				}
				break;
			// Same flow as the positive charger, using the negativeCharger field and skipping it
			// when rebuilding for a held one.
			case LevelEditorUI.EditorTool.NegativeCharger:
				this.selectedItemDislodged = true;
				if (this.negativeCharger == null)
				{
					this.untakenNodes = NodeManager.GetAllNodes_ClonedList();
					foreach (Charger charger in ChargerManager.GetAllChargers_List())
					{
						Node initialNode = charger.GetInitialNode();
						if (initialNode != null && this.untakenNodes.Contains(initialNode))
						{
							this.untakenNodes.Remove(initialNode);
						}
					}
					foreach (Predator predator in PredatorManager.GetAllPredators_List())
					{
						Node initialNode = predator.GetInitialNode();
						if (initialNode != null && this.untakenNodes.Contains(initialNode))
						{
							this.untakenNodes.Remove(initialNode);
						}
					}
					Node closestNode = null;
					float closestDistance = 0f;
					foreach (Node untakenNode in this.untakenNodes)
					{
						float distance = Vector2.Distance(untakenNode.GetPosition_Vector2(), touchPosition);
						if (closestNode == null || distance < closestDistance)
						{
							closestDistance = distance;
							closestNode = untakenNode;
						}
					}
					if (closestNode == null)
					{
						this.ignoreTouch = true;
					}
					else
					{
						this.negativeCharger = ObjectPools.GetPoolObject_Editor<NegativeCharger>();
						this.negativeCharger.HighlightObject_Editor();
						this.negativeCharger.SetInitialNode(closestNode);
						LevelEditorUI.UncertifyTrophies();
					}
				}
				else
				{
					this.untakenNodes = NodeManager.GetAllNodes_ClonedList();
					foreach (Charger charger in ChargerManager.GetAllChargers_List())
					{
						if (charger != this.negativeCharger)
						{
							Node initialNode = charger.GetInitialNode();
							if (initialNode != null && this.untakenNodes.Contains(initialNode))
							{
								this.untakenNodes.Remove(initialNode);
							}
						}
					}
					foreach (Predator predator in PredatorManager.GetAllPredators_List())
					{
						Node initialNode = predator.GetInitialNode();
						if (initialNode != null && this.untakenNodes.Contains(initialNode))
						{
							this.untakenNodes.Remove(initialNode);
						}
					}
				}
				break;
			// Same flow again; for a held predator the exemption sits in the predator loop, while
			// every charger's node stays excluded.
			case LevelEditorUI.EditorTool.Predator:
				this.selectedItemDislodged = true;
				if (this.predator == null)
				{
					this.untakenNodes = NodeManager.GetAllNodes_ClonedList();
					foreach (Charger charger in ChargerManager.GetAllChargers_List())
					{
						Node initialNode = charger.GetInitialNode();
						if (initialNode != null && this.untakenNodes.Contains(initialNode))
						{
							this.untakenNodes.Remove(initialNode);
						}
					}
					foreach (Predator predator in PredatorManager.GetAllPredators_List())
					{
						Node initialNode = predator.GetInitialNode();
						if (initialNode != null && this.untakenNodes.Contains(initialNode))
						{
							this.untakenNodes.Remove(initialNode);
						}
					}
					Node closestNode = null;
					float closestDistance = 0f;
					foreach (Node untakenNode in this.untakenNodes)
					{
						float distance = Vector2.Distance(untakenNode.GetPosition_Vector2(), touchPosition);
						if (closestNode == null || distance < closestDistance)
						{
							closestDistance = distance;
							closestNode = untakenNode;
						}
					}
					if (closestNode == null)
					{
						this.ignoreTouch = true;
					}
					else
					{
						this.predator = ObjectPools.GetPoolObject_Editor<Predator>();
						this.predator.HighlightObject_Editor();
						this.predator.SetInitialNode(closestNode);
						LevelEditorUI.UncertifyTrophies();
					}
				}
				else
				{
					this.untakenNodes = NodeManager.GetAllNodes_ClonedList();
					foreach (Charger charger in ChargerManager.GetAllChargers_List())
					{
						Node initialNode = charger.GetInitialNode();
						if (initialNode != null && this.untakenNodes.Contains(initialNode))
						{
							this.untakenNodes.Remove(initialNode);
						}
					}
					foreach (Predator predator in PredatorManager.GetAllPredators_List())
					{
						if (predator != this.predator)
						{
							Node initialNode = predator.GetInitialNode();
							if (initialNode != null && this.untakenNodes.Contains(initialNode))
							{
								this.untakenNodes.Remove(initialNode);
							}
						}
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Per drag update: first the button repeat handlers, then, unless the touch was ignored, tool
	/// handling. Free objects follow the rounded, clamped finger once dislodged; a drawn connection
	/// snaps to nearby nodes; chargers and predators jump to the nearest free node.
	/// </summary>
	public override void OnTouchDrag(Vector2 touchPosition)
	{
		base.OnTouchDrag(touchPosition);
		// Runs even while ignoreTouch is set, the usual state while a button is held because its
		// press stamped the intercept time.
		if (this.dragDelegate != null)
		{
			this.dragDelegate();
		}
		if (!this.ignoreTouch)
		{
			// An anchored object comes loose once the touch is held longer than 0.35 s or the
			// finger is more than 10 units from the object's starting position. Example: object at
			// (50, 50), finger at (58, 56) is exactly 10 away and stays; at (59, 56) it is about
			// 10.8 away and comes loose.
			if (!this.selectedItemDislodged && (Time.time - this.selectedItemTouchTime > 0.35f || Vector2.Distance(this.baseSelectedItemPosition, touchPosition) > 10f))
			{
				this.selectedItemDislodged = true;
				LevelEditorUI.UncertifyTrophies();
			}
			switch (this.selectedItem)
			{
			case LevelEditorUI.EditorTool.Charge:
				if (this.selectedItemDislodged)
				{
					// The finger is rounded to whole units (Mathf.RoundToInt sends halves to the
					// even neighbour) and clamped with a margin of 1. Example: finger (151.3,
					// 40.4) rounds to (151, 40) and clamps to (149, 40).
					this.charge.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3(Mathf.RoundToInt(touchPosition.x), 5f, Mathf.RoundToInt(touchPosition.y)), 1f));
				}
				break;
			case LevelEditorUI.EditorTool.NodeConnection:
				if (this.nodeConnection != null)
				{
					// Snap hysteresis: a node is caught within 5 units by the search below but let
					// go only beyond 7.5 units, so the end does not flicker at the boundary.
					// Example: a snapped end 6 units away is kept; at 8 it is dropped unless
					// another node is within 5.
					if (this.nodeConnectionEndNode != null && Vector2.Distance(touchPosition, this.nodeConnectionEndNode.GetPosition_Vector2()) > 7.5f)
					{
						this.nodeConnectionEndNode = null;
						this.nodeConnection.SetNodes(this.nodeConnectionStartNode, null);
					}
					// The search starts from the current end node, so it is kept unless a
					// different eligible node is closer than 5 units. The start node and nodes
					// already connected to it are skipped, so no self loop or duplicate connection
					// is drawn.
					Node closestNode = this.nodeConnectionEndNode;
					float closestDistance = 5f;
					foreach (Node otherNode in NodeManager.GetAllNodes_Array())
					{
						if (otherNode != this.nodeConnectionStartNode)
						{
							if (!this.nodeConnectionStartNode.IsConnectedTo(otherNode))
							{
								float distance = Vector2.Distance(touchPosition, otherNode.GetPosition_Vector2());
								if (distance < closestDistance)
								{
									closestDistance = distance;
									closestNode = otherNode;
								}
							}
						}
					}
					// Geometry is redone only when the target changes; this also runs with both
					// null, which keeps the free end following the finger. With the same non-null
					// target only the fade is rechecked.
					if (this.nodeConnectionEndNode == null || this.nodeConnectionEndNode != closestNode)
					{
						this.nodeConnectionEndNode = closestNode;
						// Unity's implicit bool on an Object is false for null or destroyed
						// objects.
						if (this.nodeConnectionEndNode)
						{
							this.nodeConnection.SetNodes(this.nodeConnectionStartNode, this.nodeConnectionEndNode);
							this.nodeConnection.PositionNodeConnection(this.nodeConnectionStartNode.GetPosition_Vector2(), this.nodeConnectionEndNode.GetPosition_Vector2(), false);
							// The crossing test runs after PositionNodeConnection has moved the
							// connection to the new endpoints; the visible end point is set
							// afterwards.
							bool intersects = this.nodeConnection.IntersectsWithANode();
							this.nodeConnection.SetPointPosition(1, this.nodeConnectionEndNode.GetPosition_Vector2());
							// Half alpha while the connection crosses a node and full alpha
							// otherwise; the faded flag keeps alpha from being rewritten on every
							// drag.
							if (!this.faded && intersects)
							{
								this.faded = true;
								this.nodeConnection.colorizer.SetAlpha(0.5f);
							}
							else if (this.faded && !intersects)
							{
								this.faded = false;
								this.nodeConnection.colorizer.SetAlpha(1f);
							}
						}
						else
						{
							// No end node in reach: the free end tracks the finger and the same
							// fade rule applies.
							this.nodeConnection.PositionNodeConnection(this.nodeConnectionStartNode.GetPosition_Vector2(), touchPosition, false);
							bool intersects = this.nodeConnection.IntersectsWithANode();
							this.nodeConnection.SetPointPosition(1, new Vector2(touchPosition.x, touchPosition.y));
							if (!this.faded && intersects)
							{
								this.faded = true;
								this.nodeConnection.colorizer.SetAlpha(0.5f);
							}
							else if (this.faded && !intersects)
							{
								this.faded = false;
								this.nodeConnection.colorizer.SetAlpha(1f);
							}
						}
					}
					else if (this.faded)
					{
						// Unchanged target while faded: the crossing is re-tested and the
						// connection is only ever un-faded here, never faded.
						this.nodeConnection.PositionNodeConnection(this.nodeConnectionStartNode.GetPosition_Vector2(), this.nodeConnectionEndNode.GetPosition_Vector2(), false);
						if (!this.nodeConnection.IntersectsWithANode())
						{
							this.faded = false;
							this.nodeConnection.colorizer.SetAlpha(1f);
						}
					}
				}
				break;
			// The five node types follow the Charge drag but use a margin of 2 and height 1.
			case LevelEditorUI.EditorTool.Node:
				if (this.selectedItemDislodged)
				{
					this.node.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3(Mathf.RoundToInt(touchPosition.x), 1f, Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				break;
			case LevelEditorUI.EditorTool.ChargeNode:
				if (this.selectedItemDislodged)
				{
					this.chargeNode.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3(Mathf.RoundToInt(touchPosition.x), 1f, Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				break;
			case LevelEditorUI.EditorTool.TeleportNode:
				if (this.selectedItemDislodged)
				{
					this.teleportNode.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3(Mathf.RoundToInt(touchPosition.x), 1f, Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				break;
			case LevelEditorUI.EditorTool.ClampNode:
				if (this.selectedItemDislodged)
				{
					this.clampNode.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3(Mathf.RoundToInt(touchPosition.x), 1f, Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				break;
			case LevelEditorUI.EditorTool.PolymorphNode:
				if (this.selectedItemDislodged)
				{
					this.polymorphNode.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3(Mathf.RoundToInt(touchPosition.x), 1f, Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				break;
			// Nearest search over the free list built at touch down, same seeding and tie rule as
			// there.
			case LevelEditorUI.EditorTool.PositiveCharger:
			{
				Node closestNode = null;
				float closestDistance = 0f;
				foreach (Node untakenNode in this.untakenNodes)
				{
					float distance = Vector2.Distance(untakenNode.GetPosition_Vector2(), touchPosition);
					if (closestNode == null || distance < closestDistance)
					{
						closestDistance = distance;
						closestNode = untakenNode;
					}
				}
				// Compared before SetInitialNode so the level is marked changed only when the
				// charger actually jumps to a different node.
				if (this.positiveCharger.GetInitialNode() != closestNode)
				{
					LevelEditorUI.UncertifyTrophies();
				}
				this.positiveCharger.SetInitialNode(closestNode);
				break;
			}
			// Mirrors the positive charger drag with the negativeCharger field.
			case LevelEditorUI.EditorTool.NegativeCharger:
			{
				Node closestNode = null;
				float closestDistance = 0f;
				foreach (Node untakenNode in this.untakenNodes)
				{
					float distance = Vector2.Distance(untakenNode.GetPosition_Vector2(), touchPosition);
					if (closestNode == null || distance < closestDistance)
					{
						closestDistance = distance;
						closestNode = untakenNode;
					}
				}
				if (this.negativeCharger.GetInitialNode() != closestNode)
				{
					LevelEditorUI.UncertifyTrophies();
				}
				this.negativeCharger.SetInitialNode(closestNode);
				break;
			}
			// Mirrors the charger drag for the held predator.
			case LevelEditorUI.EditorTool.Predator:
			{
				Node closestNode = null;
				float closestDistance = 0f;
				foreach (Node untakenNode in this.untakenNodes)
				{
					float distance = Vector2.Distance(untakenNode.GetPosition_Vector2(), touchPosition);
					if (closestNode == null || distance < closestDistance)
					{
						closestDistance = distance;
						closestNode = untakenNode;
					}
				}
				if (this.predator.GetInitialNode() != closestNode)
				{
					LevelEditorUI.UncertifyTrophies();
				}
				this.predator.SetInitialNode(closestNode);
				break;
			}
			}
		}
	}

	/// <summary>
	/// An ignored touch only clears its flag. An accepted one slides the panel back in, puts a free
	/// object at its final snapped position from the release point, shows the held object in the
	/// panel and returns to the Select tool.
	/// </summary>
	public override void OnTouchUp(Vector2 touchPosition)
	{
		base.OnTouchUp(touchPosition);
		if (this.ignoreTouch)
		{
			this.ignoreTouch = false;
		}
		else
		{
			LevelEditorUI.SlideInSelectPanel();
			switch (this.selectedItem)
			{
			case LevelEditorUI.EditorTool.Charge:
				if (this.selectedItemDislodged)
				{
					// Same rounding and margin of 1 as during the drag, applied to the release
					// point so the last movement is not lost.
					this.charge.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3(Mathf.RoundToInt(touchPosition.x), 5f, Mathf.RoundToInt(touchPosition.y)), 1f));
				}
				LevelEditorUI.UpdateSelectPanel_Charge(this.charge);
				break;
			case LevelEditorUI.EditorTool.NodeConnection:
				if (this.nodeConnection)
				{
					// A connection is kept only with both ends; it is finalized between the two
					// nodes and shown in the panel.
					if (this.nodeConnectionStartNode != null && this.nodeConnectionEndNode != null)
					{
						this.nodeConnection.InitializeNodeConnection(this.nodeConnectionStartNode, this.nodeConnectionEndNode, false);
						LevelEditorUI.UpdateSelectPanel_NodeConnection(this.nodeConnection);
						LevelEditorUI.UncertifyTrophies();
					}
					else
					{
						// A connection whose end never snapped is handed back through
						// DecommissionObject and the panel shown above is slid out again.
						this.nodeConnection.DecommissionObject();
						LevelEditorUI.SlideOutSelectPanel();
					}
				}
				break;
			case LevelEditorUI.EditorTool.Node:
				if (this.selectedItemDislodged)
				{
					// Node types snap to the release point with a margin of 2, matching their
					// drag.
					this.node.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3(Mathf.RoundToInt(touchPosition.x), 1f, Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				LevelEditorUI.UpdateSelectPanel_Node(this.node);
				break;
			case LevelEditorUI.EditorTool.ChargeNode:
				if (this.selectedItemDislodged)
				{
					this.chargeNode.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3(Mathf.RoundToInt(touchPosition.x), 1f, Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				LevelEditorUI.UpdateSelectPanel_ChargeNode(this.chargeNode);
				break;
			case LevelEditorUI.EditorTool.TeleportNode:
				if (this.selectedItemDislodged)
				{
					this.teleportNode.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3(Mathf.RoundToInt(touchPosition.x), 1f, Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				LevelEditorUI.UpdateSelectPanel_TeleportNode(this.teleportNode);
				break;
			case LevelEditorUI.EditorTool.ClampNode:
				if (this.selectedItemDislodged)
				{
					this.clampNode.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3(Mathf.RoundToInt(touchPosition.x), 1f, Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				LevelEditorUI.UpdateSelectPanel_ClampNode(this.clampNode);
				break;
			case LevelEditorUI.EditorTool.PolymorphNode:
				if (this.selectedItemDislodged)
				{
					this.polymorphNode.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3(Mathf.RoundToInt(touchPosition.x), 1f, Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				LevelEditorUI.UpdateSelectPanel_PolymorphNode(this.polymorphNode);
				break;
			case LevelEditorUI.EditorTool.PositiveCharger:
				// Chargers and predators were already placed during drag, so release only
				// refreshes their panel.
				LevelEditorUI.UpdateSelectPanel_PositiveCharger(this.positiveCharger);
				break;
			case LevelEditorUI.EditorTool.NegativeCharger:
				LevelEditorUI.UpdateSelectPanel_NegativeCharger(this.negativeCharger);
				break;
			case LevelEditorUI.EditorTool.Predator:
				LevelEditorUI.UpdateSelectPanel_Predator(this.predator);
				break;
			}
			// Every accepted touch ends on the Select tool.
			LevelEditorUI.SetCurrentTool(LevelEditorUI.EditorTool.Select);
		}
	}

	/// <summary>
	/// Ignored while a special action is pending. Otherwise it dehighlights and clears all ten held
	/// references, sets the tool, and if obj is given holds obj's component matching objectType and
	/// highlights it. obj must carry that component: GetComponent returns null otherwise and the
	/// highlight call fails. Passing null selects the tool with nothing held, so the next world
	/// touch creates a new object.
	/// </summary>
	public static void SetSelectedObject(LevelEditorUI.EditorTool objectType, GameObject obj)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			if (LevelEditorSelectionManager.instance.specialActionDelegate == null)
			{
				// Clearing every reference first leaves at most the object for the new tool held
				// afterwards.
				if (LevelEditorSelectionManager.instance.charge != null)
				{
					LevelEditorSelectionManager.instance.charge.DehighlightObject_Editor();
					LevelEditorSelectionManager.instance.charge = null;
				}
				if (LevelEditorSelectionManager.instance.nodeConnection != null)
				{
					LevelEditorSelectionManager.instance.nodeConnection.DehighlightObject_Editor();
					LevelEditorSelectionManager.instance.nodeConnection = null;
				}
				if (LevelEditorSelectionManager.instance.node != null)
				{
					LevelEditorSelectionManager.instance.node.DehighlightObject_Editor();
					LevelEditorSelectionManager.instance.node = null;
				}
				if (LevelEditorSelectionManager.instance.chargeNode != null)
				{
					LevelEditorSelectionManager.instance.chargeNode.DehighlightObject_Editor();
					LevelEditorSelectionManager.instance.chargeNode = null;
				}
				if (LevelEditorSelectionManager.instance.teleportNode != null)
				{
					LevelEditorSelectionManager.instance.teleportNode.DehighlightObject_Editor();
					LevelEditorSelectionManager.instance.teleportNode = null;
				}
				if (LevelEditorSelectionManager.instance.clampNode != null)
				{
					LevelEditorSelectionManager.instance.clampNode.DehighlightObject_Editor();
					LevelEditorSelectionManager.instance.clampNode = null;
				}
				if (LevelEditorSelectionManager.instance.polymorphNode != null)
				{
					LevelEditorSelectionManager.instance.polymorphNode.DehighlightObject_Editor();
					LevelEditorSelectionManager.instance.polymorphNode = null;
				}
				if (LevelEditorSelectionManager.instance.positiveCharger != null)
				{
					LevelEditorSelectionManager.instance.positiveCharger.DehighlightObject_Editor();
					LevelEditorSelectionManager.instance.positiveCharger = null;
				}
				if (LevelEditorSelectionManager.instance.negativeCharger != null)
				{
					LevelEditorSelectionManager.instance.negativeCharger.DehighlightObject_Editor();
					LevelEditorSelectionManager.instance.negativeCharger = null;
				}
				if (LevelEditorSelectionManager.instance.predator != null)
				{
					LevelEditorSelectionManager.instance.predator.DehighlightObject_Editor();
					LevelEditorSelectionManager.instance.predator = null;
				}
				LevelEditorSelectionManager.instance.selectedItem = objectType;
				// Tools with no matching case here, such as Select, end with nothing held.
				if (obj != null)
				{
					switch (objectType)
					{
					case LevelEditorUI.EditorTool.Charge:
						LevelEditorSelectionManager.instance.charge = obj.GetComponent<Charge>();
						LevelEditorSelectionManager.instance.charge.HighlightObject_Editor();
						break;
					case LevelEditorUI.EditorTool.NodeConnection:
						LevelEditorSelectionManager.instance.nodeConnection = obj.GetComponent<NodeConnection>();
						LevelEditorSelectionManager.instance.nodeConnection.HighlightObject_Editor();
						break;
					case LevelEditorUI.EditorTool.Node:
						LevelEditorSelectionManager.instance.node = obj.GetComponent<Node>();
						LevelEditorSelectionManager.instance.node.HighlightObject_Editor();
						break;
					case LevelEditorUI.EditorTool.ChargeNode:
						LevelEditorSelectionManager.instance.chargeNode = obj.GetComponent<ChargeNode>();
						LevelEditorSelectionManager.instance.chargeNode.HighlightObject_Editor();
						break;
					case LevelEditorUI.EditorTool.TeleportNode:
						LevelEditorSelectionManager.instance.teleportNode = obj.GetComponent<TeleportNode>();
						LevelEditorSelectionManager.instance.teleportNode.HighlightObject_Editor();
						break;
					case LevelEditorUI.EditorTool.ClampNode:
						LevelEditorSelectionManager.instance.clampNode = obj.GetComponent<ClampNode>();
						LevelEditorSelectionManager.instance.clampNode.HighlightObject_Editor();
						break;
					case LevelEditorUI.EditorTool.PolymorphNode:
						LevelEditorSelectionManager.instance.polymorphNode = obj.GetComponent<PolymorphNode>();
						LevelEditorSelectionManager.instance.polymorphNode.HighlightObject_Editor();
						break;
					case LevelEditorUI.EditorTool.PositiveCharger:
						LevelEditorSelectionManager.instance.positiveCharger = obj.GetComponent<PositiveCharger>();
						LevelEditorSelectionManager.instance.positiveCharger.HighlightObject_Editor();
						break;
					case LevelEditorUI.EditorTool.NegativeCharger:
						LevelEditorSelectionManager.instance.negativeCharger = obj.GetComponent<NegativeCharger>();
						LevelEditorSelectionManager.instance.negativeCharger.HighlightObject_Editor();
						break;
					case LevelEditorUI.EditorTool.Predator:
						LevelEditorSelectionManager.instance.predator = obj.GetComponent<Predator>();
						LevelEditorSelectionManager.instance.predator.HighlightObject_Editor();
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Left arrow for X: gives press feedback, claims the touch for the UI, moves the held free
	/// object one unit toward -x with a margin of 2 (charges included), then arms hold-to-repeat.
	/// Tools without a free position return early, so nothing is uncertified or armed. With the
	/// tool set but nothing held, nothing moves, yet the level is still marked changed and repeat
	/// is armed.
	/// </summary>
	public static void OnTouchDown_DecreaseXPosition(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
			sender.setSpriteImage("Left Button Inverted.png");
			// The stamp also starts the 0.75 s repeat delay measured by the drag handler.
			LevelEditorSelectionManager.UIInterceptedTouchDown();
			switch (LevelEditorSelectionManager.instance.selectedItem)
			{
			case LevelEditorUI.EditorTool.Node:
				if (LevelEditorSelectionManager.instance.node != null)
				{
					// transform.position plus Vector3.left is one unit toward -x; the Vector3
					// ClampPosition keeps the height.
					LevelEditorSelectionManager.instance.node.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.node.transform.position + Vector3.left, 2f));
					LevelEditorUI.UpdateSelectPanel_Node(LevelEditorSelectionManager.instance.node);
				}
				break;
			case LevelEditorUI.EditorTool.ChargeNode:
				if (LevelEditorSelectionManager.instance.chargeNode != null)
				{
					LevelEditorSelectionManager.instance.chargeNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.chargeNode.transform.position + Vector3.left, 2f));
					LevelEditorUI.UpdateSelectPanel_ChargeNode(LevelEditorSelectionManager.instance.chargeNode);
				}
				break;
			case LevelEditorUI.EditorTool.TeleportNode:
				if (LevelEditorSelectionManager.instance.teleportNode != null)
				{
					LevelEditorSelectionManager.instance.teleportNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.teleportNode.transform.position + Vector3.left, 2f));
					LevelEditorUI.UpdateSelectPanel_TeleportNode(LevelEditorSelectionManager.instance.teleportNode);
				}
				break;
			case LevelEditorUI.EditorTool.ClampNode:
				if (LevelEditorSelectionManager.instance.clampNode != null)
				{
					LevelEditorSelectionManager.instance.clampNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.clampNode.transform.position + Vector3.left, 2f));
					LevelEditorUI.UpdateSelectPanel_ClampNode(LevelEditorSelectionManager.instance.clampNode);
				}
				break;
			case LevelEditorUI.EditorTool.PolymorphNode:
				if (LevelEditorSelectionManager.instance.polymorphNode != null)
				{
					LevelEditorSelectionManager.instance.polymorphNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.polymorphNode.transform.position + Vector3.left, 2f));
					LevelEditorUI.UpdateSelectPanel_PolymorphNode(LevelEditorSelectionManager.instance.polymorphNode);
				}
				break;
			case LevelEditorUI.EditorTool.Charge:
				if (LevelEditorSelectionManager.instance.charge != null)
				{
					LevelEditorSelectionManager.instance.charge.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.charge.transform.position + Vector3.left, 2f));
					LevelEditorUI.UpdateSelectPanel_Charge(LevelEditorSelectionManager.instance.charge);
				}
				break;
			default:
				return;
			}
			LevelEditorUI.UncertifyTrophies();
			// Stays subscribed until the matching release removes it, so repeat stops when the
			// button is let go.
			LevelEditorSelectionManager.instance.dragDelegate += LevelEditorSelectionManager.OnTouchDrag_DecreaseXPosition;
		}
	}

	/// <summary>
	/// Hold-to-repeat: called from OnTouchDrag and, once the button has been held over 0.75 s,
	/// moves one unit per drag callback, so its speed follows how often drag is reported. Example:
	/// pressed at 10.0 s, a drag at 10.5 s does nothing and one at 10.8 s moves one unit.
	/// </summary>
	public static void OnTouchDrag_DecreaseXPosition()
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			if (Time.time - LevelEditorSelectionManager.instance.interceptedTouchDownTime > 0.75f)
			{
				switch (LevelEditorSelectionManager.instance.selectedItem)
				{
				case LevelEditorUI.EditorTool.Node:
					if (LevelEditorSelectionManager.instance.node != null)
					{
						LevelEditorSelectionManager.instance.node.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.node.transform.position + Vector3.left, 2f));
						LevelEditorUI.UpdateSelectPanel_Node(LevelEditorSelectionManager.instance.node);
					}
					break;
				case LevelEditorUI.EditorTool.ChargeNode:
					if (LevelEditorSelectionManager.instance.chargeNode != null)
					{
						LevelEditorSelectionManager.instance.chargeNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.chargeNode.transform.position + Vector3.left, 2f));
						LevelEditorUI.UpdateSelectPanel_ChargeNode(LevelEditorSelectionManager.instance.chargeNode);
					}
					break;
				case LevelEditorUI.EditorTool.TeleportNode:
					if (LevelEditorSelectionManager.instance.teleportNode != null)
					{
						LevelEditorSelectionManager.instance.teleportNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.teleportNode.transform.position + Vector3.left, 2f));
						LevelEditorUI.UpdateSelectPanel_TeleportNode(LevelEditorSelectionManager.instance.teleportNode);
					}
					break;
				case LevelEditorUI.EditorTool.ClampNode:
					if (LevelEditorSelectionManager.instance.clampNode != null)
					{
						LevelEditorSelectionManager.instance.clampNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.clampNode.transform.position + Vector3.left, 2f));
						LevelEditorUI.UpdateSelectPanel_ClampNode(LevelEditorSelectionManager.instance.clampNode);
					}
					break;
				case LevelEditorUI.EditorTool.PolymorphNode:
					if (LevelEditorSelectionManager.instance.polymorphNode != null)
					{
						LevelEditorSelectionManager.instance.polymorphNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.polymorphNode.transform.position + Vector3.left, 2f));
						LevelEditorUI.UpdateSelectPanel_PolymorphNode(LevelEditorSelectionManager.instance.polymorphNode);
					}
					break;
				case LevelEditorUI.EditorTool.Charge:
					if (LevelEditorSelectionManager.instance.charge != null)
					{
						LevelEditorSelectionManager.instance.charge.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.charge.transform.position + Vector3.left, 2f));
						LevelEditorUI.UpdateSelectPanel_Charge(LevelEditorSelectionManager.instance.charge);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Release restores the sprite and unsubscribes; removing a handler that was never added, after
	/// an early return on press, leaves the delegate as it was.
	/// </summary>
	public static void OnTouchUp_DecreaseXPosition(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			sender.setSpriteImage("Left Button.png");
			LevelEditorSelectionManager.instance.dragDelegate -= LevelEditorSelectionManager.OnTouchDrag_DecreaseXPosition;
		}
	}

	/// <summary>
	/// Mirror of the X decrease, one unit toward +x with the right-arrow sprites.
	/// </summary>
	public static void OnTouchDown_IncreaseXPosition(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
			sender.setSpriteImage("Right Button Inverted.png");
			LevelEditorSelectionManager.UIInterceptedTouchDown();
			switch (LevelEditorSelectionManager.instance.selectedItem)
			{
			case LevelEditorUI.EditorTool.Node:
				if (LevelEditorSelectionManager.instance.node != null)
				{
					LevelEditorSelectionManager.instance.node.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.node.transform.position + Vector3.right, 2f));
					LevelEditorUI.UpdateSelectPanel_Node(LevelEditorSelectionManager.instance.node);
				}
				break;
			case LevelEditorUI.EditorTool.ChargeNode:
				if (LevelEditorSelectionManager.instance.chargeNode != null)
				{
					LevelEditorSelectionManager.instance.chargeNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.chargeNode.transform.position + Vector3.right, 2f));
					LevelEditorUI.UpdateSelectPanel_ChargeNode(LevelEditorSelectionManager.instance.chargeNode);
				}
				break;
			case LevelEditorUI.EditorTool.TeleportNode:
				if (LevelEditorSelectionManager.instance.teleportNode != null)
				{
					LevelEditorSelectionManager.instance.teleportNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.teleportNode.transform.position + Vector3.right, 2f));
					LevelEditorUI.UpdateSelectPanel_TeleportNode(LevelEditorSelectionManager.instance.teleportNode);
				}
				break;
			case LevelEditorUI.EditorTool.ClampNode:
				if (LevelEditorSelectionManager.instance.clampNode != null)
				{
					LevelEditorSelectionManager.instance.clampNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.clampNode.transform.position + Vector3.right, 2f));
					LevelEditorUI.UpdateSelectPanel_ClampNode(LevelEditorSelectionManager.instance.clampNode);
				}
				break;
			case LevelEditorUI.EditorTool.PolymorphNode:
				if (LevelEditorSelectionManager.instance.polymorphNode != null)
				{
					LevelEditorSelectionManager.instance.polymorphNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.polymorphNode.transform.position + Vector3.right, 2f));
					LevelEditorUI.UpdateSelectPanel_PolymorphNode(LevelEditorSelectionManager.instance.polymorphNode);
				}
				break;
			case LevelEditorUI.EditorTool.Charge:
				if (LevelEditorSelectionManager.instance.charge != null)
				{
					LevelEditorSelectionManager.instance.charge.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.charge.transform.position + Vector3.right, 2f));
					LevelEditorUI.UpdateSelectPanel_Charge(LevelEditorSelectionManager.instance.charge);
				}
				break;
			default:
				return;
			}
			LevelEditorUI.UncertifyTrophies();
			LevelEditorSelectionManager.instance.dragDelegate += LevelEditorSelectionManager.OnTouchDrag_IncreaseXPosition;
		}
	}

	/// <summary>
	/// Repeats the +x step under the same 0.75 s rule.
	/// </summary>
	public static void OnTouchDrag_IncreaseXPosition()
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			if (Time.time - LevelEditorSelectionManager.instance.interceptedTouchDownTime > 0.75f)
			{
				switch (LevelEditorSelectionManager.instance.selectedItem)
				{
				case LevelEditorUI.EditorTool.Node:
					if (LevelEditorSelectionManager.instance.node != null)
					{
						LevelEditorSelectionManager.instance.node.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.node.transform.position + Vector3.right, 2f));
						LevelEditorUI.UpdateSelectPanel_Node(LevelEditorSelectionManager.instance.node);
					}
					break;
				case LevelEditorUI.EditorTool.ChargeNode:
					if (LevelEditorSelectionManager.instance.chargeNode != null)
					{
						LevelEditorSelectionManager.instance.chargeNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.chargeNode.transform.position + Vector3.right, 2f));
						LevelEditorUI.UpdateSelectPanel_ChargeNode(LevelEditorSelectionManager.instance.chargeNode);
					}
					break;
				case LevelEditorUI.EditorTool.TeleportNode:
					if (LevelEditorSelectionManager.instance.teleportNode != null)
					{
						LevelEditorSelectionManager.instance.teleportNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.teleportNode.transform.position + Vector3.right, 2f));
						LevelEditorUI.UpdateSelectPanel_TeleportNode(LevelEditorSelectionManager.instance.teleportNode);
					}
					break;
				case LevelEditorUI.EditorTool.ClampNode:
					if (LevelEditorSelectionManager.instance.clampNode != null)
					{
						LevelEditorSelectionManager.instance.clampNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.clampNode.transform.position + Vector3.right, 2f));
						LevelEditorUI.UpdateSelectPanel_ClampNode(LevelEditorSelectionManager.instance.clampNode);
					}
					break;
				case LevelEditorUI.EditorTool.PolymorphNode:
					if (LevelEditorSelectionManager.instance.polymorphNode != null)
					{
						LevelEditorSelectionManager.instance.polymorphNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.polymorphNode.transform.position + Vector3.right, 2f));
						LevelEditorUI.UpdateSelectPanel_PolymorphNode(LevelEditorSelectionManager.instance.polymorphNode);
					}
					break;
				case LevelEditorUI.EditorTool.Charge:
					if (LevelEditorSelectionManager.instance.charge != null)
					{
						LevelEditorSelectionManager.instance.charge.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.charge.transform.position + Vector3.right, 2f));
						LevelEditorUI.UpdateSelectPanel_Charge(LevelEditorSelectionManager.instance.charge);
					}
					break;
				}
			}
		}
	}

	public static void OnTouchUp_IncreaseXPosition(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			sender.setSpriteImage("Right Button.png");
			LevelEditorSelectionManager.instance.dragDelegate -= LevelEditorSelectionManager.OnTouchDrag_IncreaseXPosition;
		}
	}

	/// <summary>
	/// The level's y axis is world z: Vector3.back lowers z by one unit. Otherwise this mirrors the
	/// X buttons, including the left-arrow sprites.
	/// </summary>
	public static void OnTouchDown_DecreaseYPosition(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
			sender.setSpriteImage("Left Button Inverted.png");
			LevelEditorSelectionManager.UIInterceptedTouchDown();
			switch (LevelEditorSelectionManager.instance.selectedItem)
			{
			case LevelEditorUI.EditorTool.Node:
				if (LevelEditorSelectionManager.instance.node != null)
				{
					LevelEditorSelectionManager.instance.node.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.node.transform.position + Vector3.back, 2f));
					LevelEditorUI.UpdateSelectPanel_Node(LevelEditorSelectionManager.instance.node);
				}
				break;
			case LevelEditorUI.EditorTool.ChargeNode:
				if (LevelEditorSelectionManager.instance.chargeNode != null)
				{
					LevelEditorSelectionManager.instance.chargeNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.chargeNode.transform.position + Vector3.back, 2f));
					LevelEditorUI.UpdateSelectPanel_ChargeNode(LevelEditorSelectionManager.instance.chargeNode);
				}
				break;
			case LevelEditorUI.EditorTool.TeleportNode:
				if (LevelEditorSelectionManager.instance.teleportNode != null)
				{
					LevelEditorSelectionManager.instance.teleportNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.teleportNode.transform.position + Vector3.back, 2f));
					LevelEditorUI.UpdateSelectPanel_TeleportNode(LevelEditorSelectionManager.instance.teleportNode);
				}
				break;
			case LevelEditorUI.EditorTool.ClampNode:
				if (LevelEditorSelectionManager.instance.clampNode != null)
				{
					LevelEditorSelectionManager.instance.clampNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.clampNode.transform.position + Vector3.back, 2f));
					LevelEditorUI.UpdateSelectPanel_ClampNode(LevelEditorSelectionManager.instance.clampNode);
				}
				break;
			case LevelEditorUI.EditorTool.PolymorphNode:
				if (LevelEditorSelectionManager.instance.polymorphNode != null)
				{
					LevelEditorSelectionManager.instance.polymorphNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.polymorphNode.transform.position + Vector3.back, 2f));
					LevelEditorUI.UpdateSelectPanel_PolymorphNode(LevelEditorSelectionManager.instance.polymorphNode);
				}
				break;
			case LevelEditorUI.EditorTool.Charge:
				if (LevelEditorSelectionManager.instance.charge != null)
				{
					LevelEditorSelectionManager.instance.charge.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.charge.transform.position + Vector3.back, 2f));
					LevelEditorUI.UpdateSelectPanel_Charge(LevelEditorSelectionManager.instance.charge);
				}
				break;
			default:
				return;
			}
			LevelEditorUI.UncertifyTrophies();
			LevelEditorSelectionManager.instance.dragDelegate += LevelEditorSelectionManager.OnTouchDrag_DecreaseYPosition;
		}
	}

	/// <summary>
	/// Repeats the -z step under the same 0.75 s rule.
	/// </summary>
	public static void OnTouchDrag_DecreaseYPosition()
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			if (Time.time - LevelEditorSelectionManager.instance.interceptedTouchDownTime > 0.75f)
			{
				switch (LevelEditorSelectionManager.instance.selectedItem)
				{
				case LevelEditorUI.EditorTool.Node:
					if (LevelEditorSelectionManager.instance.node != null)
					{
						LevelEditorSelectionManager.instance.node.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.node.transform.position + Vector3.back, 2f));
						LevelEditorUI.UpdateSelectPanel_Node(LevelEditorSelectionManager.instance.node);
					}
					break;
				case LevelEditorUI.EditorTool.ChargeNode:
					if (LevelEditorSelectionManager.instance.chargeNode != null)
					{
						LevelEditorSelectionManager.instance.chargeNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.chargeNode.transform.position + Vector3.back, 2f));
						LevelEditorUI.UpdateSelectPanel_ChargeNode(LevelEditorSelectionManager.instance.chargeNode);
					}
					break;
				case LevelEditorUI.EditorTool.TeleportNode:
					if (LevelEditorSelectionManager.instance.teleportNode != null)
					{
						LevelEditorSelectionManager.instance.teleportNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.teleportNode.transform.position + Vector3.back, 2f));
						LevelEditorUI.UpdateSelectPanel_TeleportNode(LevelEditorSelectionManager.instance.teleportNode);
					}
					break;
				case LevelEditorUI.EditorTool.ClampNode:
					if (LevelEditorSelectionManager.instance.clampNode != null)
					{
						LevelEditorSelectionManager.instance.clampNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.clampNode.transform.position + Vector3.back, 2f));
						LevelEditorUI.UpdateSelectPanel_ClampNode(LevelEditorSelectionManager.instance.clampNode);
					}
					break;
				case LevelEditorUI.EditorTool.PolymorphNode:
					if (LevelEditorSelectionManager.instance.polymorphNode != null)
					{
						LevelEditorSelectionManager.instance.polymorphNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.polymorphNode.transform.position + Vector3.back, 2f));
						LevelEditorUI.UpdateSelectPanel_PolymorphNode(LevelEditorSelectionManager.instance.polymorphNode);
					}
					break;
				case LevelEditorUI.EditorTool.Charge:
					if (LevelEditorSelectionManager.instance.charge != null)
					{
						LevelEditorSelectionManager.instance.charge.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.charge.transform.position + Vector3.back, 2f));
						LevelEditorUI.UpdateSelectPanel_Charge(LevelEditorSelectionManager.instance.charge);
					}
					break;
				}
			}
		}
	}

	public static void OnTouchUp_DecreaseYPosition(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			sender.setSpriteImage("Left Button.png");
			LevelEditorSelectionManager.instance.dragDelegate -= LevelEditorSelectionManager.OnTouchDrag_DecreaseYPosition;
		}
	}

	/// <summary>
	/// Vector3.forward raises z by one unit, moving the object up the level's y axis.
	/// </summary>
	public static void OnTouchDown_IncreaseYPosition(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
			sender.setSpriteImage("Right Button Inverted.png");
			LevelEditorSelectionManager.UIInterceptedTouchDown();
			switch (LevelEditorSelectionManager.instance.selectedItem)
			{
			case LevelEditorUI.EditorTool.Node:
				if (LevelEditorSelectionManager.instance.node != null)
				{
					LevelEditorSelectionManager.instance.node.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.node.transform.position + Vector3.forward, 2f));
					LevelEditorUI.UpdateSelectPanel_Node(LevelEditorSelectionManager.instance.node);
				}
				break;
			case LevelEditorUI.EditorTool.ChargeNode:
				if (LevelEditorSelectionManager.instance.chargeNode != null)
				{
					LevelEditorSelectionManager.instance.chargeNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.chargeNode.transform.position + Vector3.forward, 2f));
					LevelEditorUI.UpdateSelectPanel_ChargeNode(LevelEditorSelectionManager.instance.chargeNode);
				}
				break;
			case LevelEditorUI.EditorTool.TeleportNode:
				if (LevelEditorSelectionManager.instance.teleportNode != null)
				{
					LevelEditorSelectionManager.instance.teleportNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.teleportNode.transform.position + Vector3.forward, 2f));
					LevelEditorUI.UpdateSelectPanel_TeleportNode(LevelEditorSelectionManager.instance.teleportNode);
				}
				break;
			case LevelEditorUI.EditorTool.ClampNode:
				if (LevelEditorSelectionManager.instance.clampNode != null)
				{
					LevelEditorSelectionManager.instance.clampNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.clampNode.transform.position + Vector3.forward, 2f));
					LevelEditorUI.UpdateSelectPanel_ClampNode(LevelEditorSelectionManager.instance.clampNode);
				}
				break;
			case LevelEditorUI.EditorTool.PolymorphNode:
				if (LevelEditorSelectionManager.instance.polymorphNode != null)
				{
					LevelEditorSelectionManager.instance.polymorphNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.polymorphNode.transform.position + Vector3.forward, 2f));
					LevelEditorUI.UpdateSelectPanel_PolymorphNode(LevelEditorSelectionManager.instance.polymorphNode);
				}
				break;
			case LevelEditorUI.EditorTool.Charge:
				if (LevelEditorSelectionManager.instance.charge != null)
				{
					LevelEditorSelectionManager.instance.charge.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.charge.transform.position + Vector3.forward, 2f));
					LevelEditorUI.UpdateSelectPanel_Charge(LevelEditorSelectionManager.instance.charge);
				}
				break;
			default:
				return;
			}
			LevelEditorUI.UncertifyTrophies();
			LevelEditorSelectionManager.instance.dragDelegate += LevelEditorSelectionManager.OnTouchDrag_IncreaseYPosition;
		}
	}

	/// <summary>
	/// Repeats the +z step under the same 0.75 s rule.
	/// </summary>
	public static void OnTouchDrag_IncreaseYPosition()
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			if (Time.time - LevelEditorSelectionManager.instance.interceptedTouchDownTime > 0.75f)
			{
				switch (LevelEditorSelectionManager.instance.selectedItem)
				{
				case LevelEditorUI.EditorTool.Node:
					if (LevelEditorSelectionManager.instance.node != null)
					{
						LevelEditorSelectionManager.instance.node.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.node.transform.position + Vector3.forward, 2f));
						LevelEditorUI.UpdateSelectPanel_Node(LevelEditorSelectionManager.instance.node);
					}
					break;
				case LevelEditorUI.EditorTool.ChargeNode:
					if (LevelEditorSelectionManager.instance.chargeNode != null)
					{
						LevelEditorSelectionManager.instance.chargeNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.chargeNode.transform.position + Vector3.forward, 2f));
						LevelEditorUI.UpdateSelectPanel_ChargeNode(LevelEditorSelectionManager.instance.chargeNode);
					}
					break;
				case LevelEditorUI.EditorTool.TeleportNode:
					if (LevelEditorSelectionManager.instance.teleportNode != null)
					{
						LevelEditorSelectionManager.instance.teleportNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.teleportNode.transform.position + Vector3.forward, 2f));
						LevelEditorUI.UpdateSelectPanel_TeleportNode(LevelEditorSelectionManager.instance.teleportNode);
					}
					break;
				case LevelEditorUI.EditorTool.ClampNode:
					if (LevelEditorSelectionManager.instance.clampNode != null)
					{
						LevelEditorSelectionManager.instance.clampNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.clampNode.transform.position + Vector3.forward, 2f));
						LevelEditorUI.UpdateSelectPanel_ClampNode(LevelEditorSelectionManager.instance.clampNode);
					}
					break;
				case LevelEditorUI.EditorTool.PolymorphNode:
					if (LevelEditorSelectionManager.instance.polymorphNode != null)
					{
						LevelEditorSelectionManager.instance.polymorphNode.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.polymorphNode.transform.position + Vector3.forward, 2f));
						LevelEditorUI.UpdateSelectPanel_PolymorphNode(LevelEditorSelectionManager.instance.polymorphNode);
					}
					break;
				case LevelEditorUI.EditorTool.Charge:
					if (LevelEditorSelectionManager.instance.charge != null)
					{
						LevelEditorSelectionManager.instance.charge.SetPosition(LevelEditorSelectionManager.ClampPosition(LevelEditorSelectionManager.instance.charge.transform.position + Vector3.forward, 2f));
						LevelEditorUI.UpdateSelectPanel_Charge(LevelEditorSelectionManager.instance.charge);
					}
					break;
				}
			}
		}
	}

	public static void OnTouchUp_IncreaseYPosition(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			sender.setSpriteImage("Right Button.png");
			LevelEditorSelectionManager.instance.dragDelegate -= LevelEditorSelectionManager.OnTouchDrag_IncreaseYPosition;
		}
	}

	/// <summary>
	/// Works only with the ChargeNode tool: lowers the needed charge by one but never lands on
	/// zero. Example: 2 becomes 1, 1 becomes -1, -1 becomes -2. With other tools nothing is
	/// uncertified or armed.
	/// </summary>
	public static void OnTouchDown_DecreaseCharge(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
			sender.setSpriteImage("Left Button Inverted.png");
			LevelEditorSelectionManager.UIInterceptedTouchDown();
			if (LevelEditorSelectionManager.instance.selectedItem == LevelEditorUI.EditorTool.ChargeNode)
			{
				if (LevelEditorSelectionManager.instance.chargeNode != null)
				{
					int neededCharge = LevelEditorSelectionManager.instance.chargeNode.GetNeededCharge() - 1;
					// Zero is skipped by stepping once more in the same direction.
					if (neededCharge == 0)
					{
						neededCharge--;
					}
					LevelEditorSelectionManager.instance.chargeNode.SetNeededCharge(neededCharge);
					LevelEditorUI.UpdateSelectPanel_ChargeNode(LevelEditorSelectionManager.instance.chargeNode);
				}
				// Runs even when no charge node is held, as does arming the repeat.
				LevelEditorUI.UncertifyTrophies();
				LevelEditorSelectionManager.instance.dragDelegate += LevelEditorSelectionManager.OnTouchDrag_DecreaseCharge;
			}
		}
	}

	/// <summary>
	/// Repeat version of the decrease, same zero skip, active after 0.75 s of holding.
	/// </summary>
	public static void OnTouchDrag_DecreaseCharge()
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			if (Time.time - LevelEditorSelectionManager.instance.interceptedTouchDownTime > 0.75f)
			{
				if (LevelEditorSelectionManager.instance.selectedItem == LevelEditorUI.EditorTool.ChargeNode)
				{
					if (LevelEditorSelectionManager.instance.chargeNode != null)
					{
						int neededCharge = LevelEditorSelectionManager.instance.chargeNode.GetNeededCharge() - 1;
						if (neededCharge == 0)
						{
							neededCharge--;
						}
						LevelEditorSelectionManager.instance.chargeNode.SetNeededCharge(neededCharge);
						LevelEditorUI.UpdateSelectPanel_ChargeNode(LevelEditorSelectionManager.instance.chargeNode);
					}
				}
			}
		}
	}

	public static void OnTouchUp_DecreaseCharge(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			sender.setSpriteImage("Left Button.png");
			LevelEditorSelectionManager.instance.dragDelegate -= LevelEditorSelectionManager.OnTouchDrag_DecreaseCharge;
		}
	}

	/// <summary>
	/// Raises the needed charge by one, skipping zero: -1 becomes 1, 1 becomes 2.
	/// </summary>
	public static void OnTouchDown_IncreaseCharge(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
			sender.setSpriteImage("Right Button Inverted.png");
			LevelEditorSelectionManager.UIInterceptedTouchDown();
			if (LevelEditorSelectionManager.instance.selectedItem == LevelEditorUI.EditorTool.ChargeNode)
			{
				if (LevelEditorSelectionManager.instance.chargeNode != null)
				{
					int neededCharge = LevelEditorSelectionManager.instance.chargeNode.GetNeededCharge() + 1;
					if (neededCharge == 0)
					{
						neededCharge++;
					}
					LevelEditorSelectionManager.instance.chargeNode.SetNeededCharge(neededCharge);
					LevelEditorUI.UpdateSelectPanel_ChargeNode(LevelEditorSelectionManager.instance.chargeNode);
				}
				LevelEditorUI.UncertifyTrophies();
				LevelEditorSelectionManager.instance.dragDelegate += LevelEditorSelectionManager.OnTouchDrag_IncreaseCharge;
			}
		}
	}

	public static void OnTouchDrag_IncreaseCharge()
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			if (Time.time - LevelEditorSelectionManager.instance.interceptedTouchDownTime > 0.75f)
			{
				if (LevelEditorSelectionManager.instance.selectedItem == LevelEditorUI.EditorTool.ChargeNode)
				{
					if (LevelEditorSelectionManager.instance.chargeNode != null)
					{
						int neededCharge = LevelEditorSelectionManager.instance.chargeNode.GetNeededCharge() + 1;
						if (neededCharge == 0)
						{
							neededCharge++;
						}
						LevelEditorSelectionManager.instance.chargeNode.SetNeededCharge(neededCharge);
						LevelEditorUI.UpdateSelectPanel_ChargeNode(LevelEditorSelectionManager.instance.chargeNode);
					}
				}
			}
		}
	}

	public static void OnTouchUp_IncreaseCharge(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			sender.setSpriteImage("Right Button.png");
			LevelEditorSelectionManager.instance.dragDelegate -= LevelEditorSelectionManager.OnTouchDrag_IncreaseCharge;
		}
	}

	/// <summary>
	/// Pressing only gives feedback and claims the touch; removal waits for release so sliding off
	/// the button cancels it.
	/// </summary>
	public static void OnTouchDown_DestroyElement(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			LevelEditorSelectionManager.UIInterceptedTouchDown();
			SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
			sender.setSpriteImage("Skull Button Inverted.png");
		}
	}

	public static void OnTouchUp_DestroyElement(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			sender.setSpriteImage("Skull Button.png");
			// The touch is mapped from the 150 by 100 space to camera pixels with y flipped before
			// hitTest. Example: (75, 25) on a 1500 by 1000 camera becomes (750, 750).
			Vector2 touchPositionConvertedToScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
			touchPositionConvertedToScreenSpace = new Vector2(touchPositionConvertedToScreenSpace.x / 150f * Camera.main.pixelWidth, (100f - touchPositionConvertedToScreenSpace.y) / 100f * Camera.main.pixelHeight);
			// Only a release over the button counts.
			if (sender.hitTest(touchPositionConvertedToScreenSpace))
			{
				switch (LevelEditorSelectionManager.instance.selectedItem)
				{
				case LevelEditorUI.EditorTool.Charge:
					if (LevelEditorSelectionManager.instance.charge != null)
					{
						// Dehighlighted before DecommissionObject and the reference cleared, so
						// the removed object is neither lit nor held afterwards.
						LevelEditorSelectionManager.instance.charge.DehighlightObject_Editor();
						LevelEditorSelectionManager.instance.charge.DecommissionObject();
						LevelEditorSelectionManager.instance.charge = null;
					}
					break;
				case LevelEditorUI.EditorTool.NodeConnection:
					if (LevelEditorSelectionManager.instance.nodeConnection != null)
					{
						LevelEditorSelectionManager.instance.nodeConnection.DehighlightObject_Editor();
						LevelEditorSelectionManager.instance.nodeConnection.DecommissionObject();
						LevelEditorSelectionManager.instance.nodeConnection = null;
					}
					break;
				case LevelEditorUI.EditorTool.Node:
					if (LevelEditorSelectionManager.instance.node != null)
					{
						LevelEditorSelectionManager.instance.node.DehighlightObject_Editor();
						LevelEditorSelectionManager.instance.node.DecommissionObject();
						LevelEditorSelectionManager.instance.node = null;
					}
					break;
				case LevelEditorUI.EditorTool.ChargeNode:
					if (LevelEditorSelectionManager.instance.chargeNode != null)
					{
						LevelEditorSelectionManager.instance.chargeNode.DehighlightObject_Editor();
						LevelEditorSelectionManager.instance.chargeNode.DecommissionObject();
						LevelEditorSelectionManager.instance.chargeNode = null;
					}
					break;
				case LevelEditorUI.EditorTool.TeleportNode:
					if (LevelEditorSelectionManager.instance.teleportNode != null)
					{
						LevelEditorSelectionManager.instance.teleportNode.DehighlightObject_Editor();
						LevelEditorSelectionManager.instance.teleportNode.DecommissionObject();
						LevelEditorSelectionManager.instance.teleportNode = null;
					}
					break;
				case LevelEditorUI.EditorTool.ClampNode:
					if (LevelEditorSelectionManager.instance.clampNode != null)
					{
						LevelEditorSelectionManager.instance.clampNode.DehighlightObject_Editor();
						LevelEditorSelectionManager.instance.clampNode.DecommissionObject();
						LevelEditorSelectionManager.instance.clampNode = null;
					}
					break;
				case LevelEditorUI.EditorTool.PolymorphNode:
					if (LevelEditorSelectionManager.instance.polymorphNode != null)
					{
						LevelEditorSelectionManager.instance.polymorphNode.DehighlightObject_Editor();
						LevelEditorSelectionManager.instance.polymorphNode.DecommissionObject();
						LevelEditorSelectionManager.instance.polymorphNode = null;
					}
					break;
				case LevelEditorUI.EditorTool.PositiveCharger:
					if (LevelEditorSelectionManager.instance.positiveCharger != null)
					{
						LevelEditorSelectionManager.instance.positiveCharger.DehighlightObject_Editor();
						LevelEditorSelectionManager.instance.positiveCharger.DecommissionObject();
						LevelEditorSelectionManager.instance.positiveCharger = null;
					}
					break;
				case LevelEditorUI.EditorTool.NegativeCharger:
					if (LevelEditorSelectionManager.instance.negativeCharger != null)
					{
						LevelEditorSelectionManager.instance.negativeCharger.DehighlightObject_Editor();
						LevelEditorSelectionManager.instance.negativeCharger.DecommissionObject();
						LevelEditorSelectionManager.instance.negativeCharger = null;
					}
					break;
				case LevelEditorUI.EditorTool.Predator:
					if (LevelEditorSelectionManager.instance.predator != null)
					{
						LevelEditorSelectionManager.instance.predator.DehighlightObject_Editor();
						LevelEditorSelectionManager.instance.predator.DecommissionObject();
						LevelEditorSelectionManager.instance.predator = null;
					}
					break;
				default:
					// The Select tool has nothing to remove, so it returns without uncertifying or
					// hiding the panel.
					return;
				}
				LevelEditorUI.UncertifyTrophies();
				// Nothing is held any more, so the panel is slid away.
				LevelEditorUI.SlideOutSelectPanel();
			}
		}
	}

	/// <summary>
	/// The sprite name gains " Inverted" before ".png" for the pressed look; the release handler
	/// strips it again. Example: "X.png" becomes "X Inverted.png".
	/// </summary>
	public static void OnTouchDown_SwitchShape(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			LevelEditorSelectionManager.UIInterceptedTouchDown();
			SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
			sender.setSpriteImage(sender.getSpriteImageName().Replace(".png", " Inverted.png"));
		}
	}

	/// <summary>
	/// On a release over the button, toggles Circle and Square for Node, ChargeNode, TeleportNode
	/// and ClampNode. Any other shape is left as it is, though the panel is still refreshed and the
	/// level marked changed. PolymorphNode and other tools return early.
	/// </summary>
	public static void OnTouchUp_SwitchShape(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			sender.setSpriteImage(sender.getSpriteImageName().Replace(" Inverted.png", ".png"));
			Vector2 touchPositionConvertedToScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
			touchPositionConvertedToScreenSpace = new Vector2(touchPositionConvertedToScreenSpace.x / 150f * Camera.main.pixelWidth, (100f - touchPositionConvertedToScreenSpace.y) / 100f * Camera.main.pixelHeight);
			if (sender.hitTest(touchPositionConvertedToScreenSpace))
			{
				switch (LevelEditorSelectionManager.instance.selectedItem)
				{
				case LevelEditorUI.EditorTool.Node:
					if (LevelEditorSelectionManager.instance.node != null)
					{
						if (LevelEditorSelectionManager.instance.node.GetNodeShape() == Shape.Circle)
						{
							LevelEditorSelectionManager.instance.node.SetNodeShape(Shape.Square);
						}
						else if (LevelEditorSelectionManager.instance.node.GetNodeShape() == Shape.Square)
						{
							LevelEditorSelectionManager.instance.node.SetNodeShape(Shape.Circle);
						}
						LevelEditorUI.UpdateSelectPanel_Node(LevelEditorSelectionManager.instance.node);
					}
					break;
				case LevelEditorUI.EditorTool.ChargeNode:
					if (LevelEditorSelectionManager.instance.chargeNode != null)
					{
						if (LevelEditorSelectionManager.instance.chargeNode.GetNodeShape() == Shape.Circle)
						{
							LevelEditorSelectionManager.instance.chargeNode.SetNodeShape(Shape.Square);
						}
						else if (LevelEditorSelectionManager.instance.chargeNode.GetNodeShape() == Shape.Square)
						{
							LevelEditorSelectionManager.instance.chargeNode.SetNodeShape(Shape.Circle);
						}
						LevelEditorUI.UpdateSelectPanel_ChargeNode(LevelEditorSelectionManager.instance.chargeNode);
					}
					break;
				case LevelEditorUI.EditorTool.TeleportNode:
					if (LevelEditorSelectionManager.instance.teleportNode != null)
					{
						if (LevelEditorSelectionManager.instance.teleportNode.GetNodeShape() == Shape.Circle)
						{
							LevelEditorSelectionManager.instance.teleportNode.SetNodeShape(Shape.Square);
						}
						else if (LevelEditorSelectionManager.instance.teleportNode.GetNodeShape() == Shape.Square)
						{
							LevelEditorSelectionManager.instance.teleportNode.SetNodeShape(Shape.Circle);
						}
						LevelEditorUI.UpdateSelectPanel_TeleportNode(LevelEditorSelectionManager.instance.teleportNode);
					}
					break;
				case LevelEditorUI.EditorTool.ClampNode:
					if (LevelEditorSelectionManager.instance.clampNode != null)
					{
						if (LevelEditorSelectionManager.instance.clampNode.GetNodeShape() == Shape.Circle)
						{
							LevelEditorSelectionManager.instance.clampNode.SetNodeShape(Shape.Square);
						}
						else if (LevelEditorSelectionManager.instance.clampNode.GetNodeShape() == Shape.Square)
						{
							LevelEditorSelectionManager.instance.clampNode.SetNodeShape(Shape.Circle);
						}
						LevelEditorUI.UpdateSelectPanel_ClampNode(LevelEditorSelectionManager.instance.clampNode);
					}
					break;
				default:
					return;
				}
				LevelEditorUI.UncertifyTrophies();
			}
		}
	}

	public static void OnTouchDown_SwitchRotation(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			LevelEditorSelectionManager.UIInterceptedTouchDown();
			SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
			sender.setSpriteImage(sender.getSpriteImageName().Replace(".png", " Inverted.png"));
		}
	}

	/// <summary>
	/// Toggles Clockwise and CounterClockwise on a release over the button; unlike the shape switch
	/// this also covers PolymorphNode. Other directions are left as they are.
	/// </summary>
	public static void OnTouchUp_SwitchRotation(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			sender.setSpriteImage(sender.getSpriteImageName().Replace(" Inverted.png", ".png"));
			Vector2 touchPositionConvertedToScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
			touchPositionConvertedToScreenSpace = new Vector2(touchPositionConvertedToScreenSpace.x / 150f * Camera.main.pixelWidth, (100f - touchPositionConvertedToScreenSpace.y) / 100f * Camera.main.pixelHeight);
			if (sender.hitTest(touchPositionConvertedToScreenSpace))
			{
				switch (LevelEditorSelectionManager.instance.selectedItem)
				{
				case LevelEditorUI.EditorTool.Node:
					if (LevelEditorSelectionManager.instance.node != null)
					{
						if (LevelEditorSelectionManager.instance.node.GetRotationDirection() == ClockDirection.Clockwise)
						{
							LevelEditorSelectionManager.instance.node.SetRotationDirection(ClockDirection.CounterClockwise);
						}
						else if (LevelEditorSelectionManager.instance.node.GetRotationDirection() == ClockDirection.CounterClockwise)
						{
							LevelEditorSelectionManager.instance.node.SetRotationDirection(ClockDirection.Clockwise);
						}
						LevelEditorUI.UpdateSelectPanel_Node(LevelEditorSelectionManager.instance.node);
					}
					break;
				case LevelEditorUI.EditorTool.ChargeNode:
					if (LevelEditorSelectionManager.instance.chargeNode != null)
					{
						if (LevelEditorSelectionManager.instance.chargeNode.GetRotationDirection() == ClockDirection.Clockwise)
						{
							LevelEditorSelectionManager.instance.chargeNode.SetRotationDirection(ClockDirection.CounterClockwise);
						}
						else if (LevelEditorSelectionManager.instance.chargeNode.GetRotationDirection() == ClockDirection.CounterClockwise)
						{
							LevelEditorSelectionManager.instance.chargeNode.SetRotationDirection(ClockDirection.Clockwise);
						}
						LevelEditorUI.UpdateSelectPanel_ChargeNode(LevelEditorSelectionManager.instance.chargeNode);
					}
					break;
				case LevelEditorUI.EditorTool.TeleportNode:
					if (LevelEditorSelectionManager.instance.teleportNode != null)
					{
						if (LevelEditorSelectionManager.instance.teleportNode.GetRotationDirection() == ClockDirection.Clockwise)
						{
							LevelEditorSelectionManager.instance.teleportNode.SetRotationDirection(ClockDirection.CounterClockwise);
						}
						else if (LevelEditorSelectionManager.instance.teleportNode.GetRotationDirection() == ClockDirection.CounterClockwise)
						{
							LevelEditorSelectionManager.instance.teleportNode.SetRotationDirection(ClockDirection.Clockwise);
						}
						LevelEditorUI.UpdateSelectPanel_TeleportNode(LevelEditorSelectionManager.instance.teleportNode);
					}
					break;
				case LevelEditorUI.EditorTool.ClampNode:
					if (LevelEditorSelectionManager.instance.clampNode != null)
					{
						if (LevelEditorSelectionManager.instance.clampNode.GetRotationDirection() == ClockDirection.Clockwise)
						{
							LevelEditorSelectionManager.instance.clampNode.SetRotationDirection(ClockDirection.CounterClockwise);
						}
						else if (LevelEditorSelectionManager.instance.clampNode.GetRotationDirection() == ClockDirection.CounterClockwise)
						{
							LevelEditorSelectionManager.instance.clampNode.SetRotationDirection(ClockDirection.Clockwise);
						}
						LevelEditorUI.UpdateSelectPanel_ClampNode(LevelEditorSelectionManager.instance.clampNode);
					}
					break;
				case LevelEditorUI.EditorTool.PolymorphNode:
					if (LevelEditorSelectionManager.instance.polymorphNode != null)
					{
						if (LevelEditorSelectionManager.instance.polymorphNode.GetRotationDirection() == ClockDirection.Clockwise)
						{
							LevelEditorSelectionManager.instance.polymorphNode.SetRotationDirection(ClockDirection.CounterClockwise);
						}
						else if (LevelEditorSelectionManager.instance.polymorphNode.GetRotationDirection() == ClockDirection.CounterClockwise)
						{
							LevelEditorSelectionManager.instance.polymorphNode.SetRotationDirection(ClockDirection.Clockwise);
						}
						LevelEditorUI.UpdateSelectPanel_PolymorphNode(LevelEditorSelectionManager.instance.polymorphNode);
					}
					break;
				default:
					return;
				}
				LevelEditorUI.UncertifyTrophies();
			}
		}
	}

	/// <summary>
	/// The button's centre goes black and its label white; sender.userData must hold the button's
	/// UITextInstance for the cast.
	/// </summary>
	public static void OnTouchDown_PairTeleportNode(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			LevelEditorSelectionManager.UIInterceptedTouchDown();
			SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
			sender.SetCenterColor(Color.black);
			((UITextInstance)sender.userData).setColorForAllLetters(Color.white);
		}
	}

	/// <summary>
	/// A release over the button arms PairTeleportNodeDelegate: the panel slides away and the
	/// button stays dark until the delegate resets it, and the next world touch picks the partner.
	/// A release elsewhere restores the colours and arms nothing.
	/// </summary>
	public static void OnTouchUp_PairTeleportNode(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			Vector2 touchPositionConvertedToScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
			touchPositionConvertedToScreenSpace = new Vector2(touchPositionConvertedToScreenSpace.x / 150f * Camera.main.pixelWidth, (100f - touchPositionConvertedToScreenSpace.y) / 100f * Camera.main.pixelHeight);
			if (sender.hitTest(touchPositionConvertedToScreenSpace))
			{
				LevelEditorUI.SlideOutSelectPanel();
				LevelEditorSelectionManager.instance.specialActionDelegate += LevelEditorSelectionManager.instance.PairTeleportNodeDelegate;
				LevelEditorUI.UncertifyTrophies();
			}
			else
			{
				sender.SetCenterColor(Color.white);
				((UITextInstance)sender.userData).setColorForAllLetters(Color.black);
			}
		}
	}

	/// <summary>
	/// Runs from OnTouchDown on the next world touch and unregisters itself, so it fires once, and
	/// it brings back the panel and button. With a teleport node held, it finds the nearest other
	/// teleport node to the touch in level units and, if closer than 5 units, links the two to each
	/// other. Example: a node 3 units away is paired; at 6 nothing changes.
	/// </summary>
	private void PairTeleportNodeDelegate()
	{
		LevelEditorUI.SlideInSelectPanel();
		this.specialActionDelegate -= this.PairTeleportNodeDelegate;
		LevelEditorUI.DehighlightPairNodeButton();
		if (this.teleportNode == null)
		{
			return;
		}
		Vector2 touchPositionConvertedToScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
		TeleportNode closestTeleportNode = null;
		float closestDistance = 0f;
		foreach (TeleportNode otherTeleportNode in NodeManager.GetAllNodesOfType<TeleportNode>())
		{
			// The held node is skipped so it cannot pair with itself; the first candidate seeds
			// the minimum.
			if (otherTeleportNode != this.teleportNode)
			{
				float distance = Vector2.Distance(otherTeleportNode.GetPosition_Vector2(), touchPositionConvertedToScreenSpace);
				if (closestTeleportNode == null || distance < closestDistance)
				{
					closestTeleportNode = otherTeleportNode;
					closestDistance = distance;
				}
			}
		}
		if (closestTeleportNode != null && closestDistance < 5f)
		{
			LevelEditorSelectionManager.instance.teleportNode.DehighlightObject_Editor();
			// The link is set in both directions.
			this.teleportNode.SetTeleportNode(closestTeleportNode);
			closestTeleportNode.SetTeleportNode(this.teleportNode);
			this.teleportNode.HighlightObject_Editor();
		}
	}

	public static void OnTouchDown_ChooseInitialDirectionNode(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			LevelEditorSelectionManager.UIInterceptedTouchDown();
			SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
			sender.SetCenterColor(Color.black);
			((UITextInstance)sender.userData).setColorForAllLetters(Color.white);
		}
	}

	/// <summary>
	/// Same arming pattern as the pair button, for ChooseInitialDirectionNodeDelegate.
	/// </summary>
	public static void OnTouchUp_ChooseInitialDirectionNode(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			Vector2 touchPositionConvertedToScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
			touchPositionConvertedToScreenSpace = new Vector2(touchPositionConvertedToScreenSpace.x / 150f * Camera.main.pixelWidth, (100f - touchPositionConvertedToScreenSpace.y) / 100f * Camera.main.pixelHeight);
			if (sender.hitTest(touchPositionConvertedToScreenSpace))
			{
				LevelEditorUI.SlideOutSelectPanel();
				LevelEditorSelectionManager.instance.specialActionDelegate += LevelEditorSelectionManager.instance.ChooseInitialDirectionNodeDelegate;
				LevelEditorUI.UncertifyTrophies();
			}
			else
			{
				sender.SetCenterColor(Color.white);
				((UITextInstance)sender.userData).setColorForAllLetters(Color.black);
			}
		}
	}

	/// <summary>
	/// One-shot handler like the pairing one. The subject is the held charger or predator for the
	/// current tool; without one it returns. Among the other ends of its initial node's
	/// connections, the one nearest the touch becomes the initial target. There is no distance
	/// limit, and a node without connections sets nothing.
	/// </summary>
	private void ChooseInitialDirectionNodeDelegate()
	{
		LevelEditorUI.SlideInSelectPanel();
		this.specialActionDelegate -= this.ChooseInitialDirectionNodeDelegate;
		LevelEditorUI.DehighlightChooseInitialDirectionNode();
		Charger charger = null;
		Predator predator = null;
		if (this.selectedItem == LevelEditorUI.EditorTool.PositiveCharger && this.positiveCharger != null)
		{
			charger = this.positiveCharger;
		}
		else if (this.selectedItem == LevelEditorUI.EditorTool.NegativeCharger && this.negativeCharger != null)
		{
			charger = this.negativeCharger;
		}
		else if (this.selectedItem == LevelEditorUI.EditorTool.Predator && this.predator != null)
		{
			predator = this.predator;
		}
		if (charger == null && predator == null)
		{
			return;
		}
		Vector2 touchPositionConvertedToScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
		// The initial node must be non-null: GetConnections is called on it unchecked.
		Node node = null;
		if (charger != null)
		{
			node = charger.GetInitialNode();
		}
		else if (predator != null)
		{
			node = predator.GetInitialNode();
		}
		Node closestNode = null;
		float closestDistance = 0f;
		foreach (NodeConnection nodeConnection in node.GetConnections())
		{
			Node otherNode = nodeConnection.GetOtherNode(node);
			float distance = Vector2.Distance(otherNode.GetPosition_Vector2(), touchPositionConvertedToScreenSpace);
			if (closestNode == null || distance < closestDistance)
			{
				closestNode = otherNode;
				closestDistance = distance;
			}
		}
		if (closestNode != null)
		{
			if (charger != null)
			{
				charger.SetInitialTargetNode(closestNode);
			}
			else if (predator != null)
			{
				predator.SetInitialTargetNode(closestNode);
			}
		}
	}

	public static void OnTouchDown_Permanent(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			LevelEditorSelectionManager.UIInterceptedTouchDown();
			SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
			sender.SetCenterColor(Color.black);
			((UITextInstance)sender.userData).setColorForAllLetters(Color.white);
		}
	}

	/// <summary>
	/// The colours are restored before the hit test. A release over the button toggles the held
	/// connection's permanent flag whatever the current tool, and the level is marked changed even
	/// with no connection held.
	/// </summary>
	public static void OnTouchUp_Permanent(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			sender.SetCenterColor(Color.white);
			((UITextInstance)sender.userData).setColorForAllLetters(Color.black);
			Vector2 touchPositionConvertedToScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
			touchPositionConvertedToScreenSpace = new Vector2(touchPositionConvertedToScreenSpace.x / 150f * Camera.main.pixelWidth, (100f - touchPositionConvertedToScreenSpace.y) / 100f * Camera.main.pixelHeight);
			if (sender.hitTest(touchPositionConvertedToScreenSpace))
			{
				if (LevelEditorSelectionManager.instance.nodeConnection != null)
				{
					LevelEditorSelectionManager.instance.nodeConnection.SwitchSetPermanentConnection();
				}
				LevelEditorUI.UncertifyTrophies();
			}
		}
	}

	public static void OnTouchDown_SelectNode(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
			LevelEditorSelectionManager.UIInterceptedTouchDown();
			sender.SetCenterColor(Color.black);
			((UITextInstance)sender.userData).setColorForAllLetters(Color.white);
		}
	}

	/// <summary>
	/// Moves the selection from a held charger or predator to the node it starts on, picking the
	/// tool from the node's runtime type. GetType() equality matches exact types only, so the order
	/// of checks does not matter and a type not listed selects nothing. SetSelectedObject then
	/// drops the charger's highlight.
	/// </summary>
	public static void OnTouchUp_SelectNode(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			sender.SetCenterColor(Color.white);
			((UITextInstance)sender.userData).setColorForAllLetters(Color.black);
			Vector2 touchPositionConvertedToScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
			touchPositionConvertedToScreenSpace = new Vector2(touchPositionConvertedToScreenSpace.x / 150f * Camera.main.pixelWidth, (100f - touchPositionConvertedToScreenSpace.y) / 100f * Camera.main.pixelHeight);
			if (sender.hitTest(touchPositionConvertedToScreenSpace))
			{
				Node node = null;
				if (LevelEditorSelectionManager.instance.selectedItem == LevelEditorUI.EditorTool.PositiveCharger && LevelEditorSelectionManager.instance.positiveCharger != null)
				{
					node = LevelEditorSelectionManager.instance.positiveCharger.GetInitialNode();
				}
				else if (LevelEditorSelectionManager.instance.selectedItem == LevelEditorUI.EditorTool.NegativeCharger && LevelEditorSelectionManager.instance.negativeCharger != null)
				{
					node = LevelEditorSelectionManager.instance.negativeCharger.GetInitialNode();
				}
				else if (LevelEditorSelectionManager.instance.selectedItem == LevelEditorUI.EditorTool.Predator && LevelEditorSelectionManager.instance.predator != null)
				{
					node = LevelEditorSelectionManager.instance.predator.GetInitialNode();
				}
				if (node != null)
				{
					if (node.GetType() == typeof(PolymorphNode))
					{
						LevelEditorSelectionManager.SetSelectedObject(LevelEditorUI.EditorTool.PolymorphNode, node.gameObject);
						LevelEditorUI.UpdateSelectPanel_PolymorphNode((PolymorphNode)node);
					}
					else if (node.GetType() == typeof(ClampNode))
					{
						LevelEditorSelectionManager.SetSelectedObject(LevelEditorUI.EditorTool.ClampNode, node.gameObject);
						LevelEditorUI.UpdateSelectPanel_ClampNode((ClampNode)node);
					}
					else if (node.GetType() == typeof(TeleportNode))
					{
						LevelEditorSelectionManager.SetSelectedObject(LevelEditorUI.EditorTool.TeleportNode, node.gameObject);
						LevelEditorUI.UpdateSelectPanel_TeleportNode((TeleportNode)node);
					}
					else if (node.GetType() == typeof(ChargeNode))
					{
						LevelEditorSelectionManager.SetSelectedObject(LevelEditorUI.EditorTool.ChargeNode, node.gameObject);
						LevelEditorUI.UpdateSelectPanel_ChargeNode((ChargeNode)node);
					}
					else if (node.GetType() == typeof(Node))
					{
						LevelEditorSelectionManager.SetSelectedObject(LevelEditorUI.EditorTool.Node, node.gameObject);
						LevelEditorUI.UpdateSelectPanel_Node(node);
					}
				}
			}
		}
	}

	/// <summary>
	/// The level is 150 by 100 with two blocked corners: top-left (x under 12, y over 88) and
	/// top-right (x over 138, y over 88); bezzel is the object's margin. In a corner the point
	/// leaves along the axis of smaller depth, measured from the unmargined position, with ties
	/// going vertical. Example margin 2: (10, 95) has depths 2 and 7 and becomes (14, 95); (3, 90)
	/// has depths 9 and 2 and becomes (3, 86).
	/// </summary>
	private static Vector2 ClampPosition(Vector2 position, float bezzel)
	{
		if (position.x - bezzel < 12f && position.y + bezzel > 88f)
		{
			float depthX = 12f - position.x;
			float depthY = position.y - 88f;
			if (depthX < depthY)
			{
				// Pushed sideways out of the corner; y is still clamped to the field.
				return new Vector2(12f + bezzel, Mathf.Clamp(position.y, 0f + bezzel, 100f - bezzel));
			}
			// Pushed down below the corner; x is still clamped to the field. Example margin 1: (0,
			// 100) has equal depths of 12 and becomes (1, 87).
			return new Vector2(Mathf.Clamp(position.x, 0f + bezzel, 150f - bezzel), 88f - bezzel);
		}
		else
		{
			if (position.x + bezzel > 138f && position.y + bezzel > 88f)
			{
				float depthX = position.x - 138f;
				float depthY = position.y - 88f;
				if (depthX < depthY)
				{
					return new Vector2(138f - bezzel, Mathf.Clamp(position.y, 0f + bezzel, 100f - bezzel));
				}
				return new Vector2(Mathf.Clamp(position.x, 0f + bezzel, 150f - bezzel), 88f - bezzel);
			}
			else
			{
				// Outside the corners each axis is clamped to [bezzel, extent minus bezzel].
				// Example margin 1: (-3, 50) becomes (1, 50).
				return new Vector2(Mathf.Clamp(position.x, 0f + bezzel, 150f - bezzel), Mathf.Clamp(position.y, 0f + bezzel, 100f - bezzel));
			}
		}
	}

	/// <summary>
	/// The level plane is world x and z, so those two are clamped and y, the height, is kept.
	/// Example margin 2: (151, 1, 40) becomes (148, 1, 40).
	/// </summary>
	private static Vector3 ClampPosition(Vector3 position, float bezzel)
	{
		Vector2 clampedPosition = LevelEditorSelectionManager.ClampPosition(new Vector2(position.x, position.z), bezzel);
		return new Vector3(clampedPosition.x, position.y, clampedPosition.y);
	}

	/// <summary>
	/// Parameterless callback type shared by dragDelegate and specialActionDelegate.
	/// </summary>
	private delegate void TouchDelegate();
}
