using System;
using System.Collections.Generic;
using UnityEngine;
public class LevelEditorSelectionManager : TouchListener
{
	public static LevelEditorSelectionManager instance;

	private LevelEditorUI.EditorTool selectedItem;

	private Vector2 baseSelctedItemPosition;

	private bool selectedItemDislodged;

	private float selectedItemTouchTime;

	private float interceptedTouchDownTime;

	private bool ignoreTouch;

	private LevelEditorSelectionManager.TouchDelegate dragDelegate;

	private LevelEditorSelectionManager.TouchDelegate specialActionDelegate;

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

	private Node nodeConnectionStartNode;

	private Node nodeConnectionEndNode;

	private bool faded;

	private List<Node> untakenNodes;

	private void Awake()
	{
		LevelEditorSelectionManager.instance = this;
	}

	public static void UIInterceptedTouchDown()
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			LevelEditorSelectionManager.instance.interceptedTouchDownTime = Time.time;
		}
	}

	public static bool IsTouchIntercepted()
	{
		return !(LevelEditorSelectionManager.instance == null) && LevelEditorSelectionManager.instance.interceptedTouchDownTime == Time.time;
	}

	public override void OnTouchDown(Vector2 touchPosition)
	{
		base.OnTouchDown(touchPosition);
		if (this.interceptedTouchDownTime == Time.time)
		{
			this.ignoreTouch = true;
		}
		else if (this.specialActionDelegate != null)
		{
			this.specialActionDelegate();
			this.ignoreTouch = true;
		}
		else
		{
			this.selectedItemTouchTime = Time.time;
			LevelEditorUI.SlideOutSelectPanel();
			switch (this.selectedItem)
			{
			case LevelEditorUI.EditorTool.Select:
				this.ignoreTouch = true;
				LevelEditorUI.SlideOutSelectPanel();
				break;
			case LevelEditorUI.EditorTool.Charge:
				this.selectedItemDislodged = false;
				if (this.charge == null)
				{
					this.charge = ObjectPools.GetPoolObject_Editor<Charge>();
					this.charge.transform.position = new Vector3(touchPosition.x, 5f, touchPosition.y);
					this.charge.HighlightObject_Editor();
					this.selectedItemDislodged = true;
					LevelEditorUI.UncertifyTrophies();
				}
				this.baseSelctedItemPosition = this.charge.GetPosition_Vector2();
				break;
			case LevelEditorUI.EditorTool.NodeConnection:
				this.faded = false;
				this.selectedItemDislodged = true;
				if (this.nodeConnection == null)
				{
					this.nodeConnectionStartNode = NodeManager.GetClosestNodeToPosition(touchPosition);
					this.nodeConnectionEndNode = null;
					if (this.nodeConnectionStartNode == null)
					{
						this.ignoreTouch = true;
						LevelEditorUI.SlideOutSelectPanel();
					}
					else
					{
						this.nodeConnection = ObjectPools.GetPoolObject_Editor<NodeConnection>();
						this.nodeConnection.HighlightObject_Editor();
						this.nodeConnection.PositionNodeConnection(this.nodeConnectionStartNode.GetPosition_Vector2(), touchPosition, false);
						this.nodeConnection.SetPointPosition(0, this.nodeConnectionStartNode.GetPosition_Vector2());
						this.nodeConnection.SetPointPosition(1, new Vector2(touchPosition.x, touchPosition.y));
						this.nodeConnection.SetNodes(this.nodeConnectionStartNode, null);
					}
				}
				else
				{
					LevelEditorUI.UpdateSelectPanel_NodeConnection(this.nodeConnection);
					this.ignoreTouch = true;
					LevelEditorUI.SlideInSelectPanel(default(Vector2));
				}
				break;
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
				this.baseSelctedItemPosition = this.node.GetPosition_Vector2();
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
				this.baseSelctedItemPosition = this.chargeNode.GetPosition_Vector2();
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
				this.baseSelctedItemPosition = this.teleportNode.GetPosition_Vector2();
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
				this.baseSelctedItemPosition = this.clampNode.GetPosition_Vector2();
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
				this.baseSelctedItemPosition = this.polymorphNode.GetPosition_Vector2();
				break;
			case LevelEditorUI.EditorTool.PositiveCharger:
				this.selectedItemDislodged = true;
				if (this.positiveCharger == null)
				{
					this.untakenNodes = NodeManager.GetAllNodes_ClonedList();
					List<Charger> allChargers_List = ChargerManager.GetAllChargers_List();
					foreach (Charger charger in allChargers_List)
					{
						Node initialNode = charger.GetInitialNode();
						if (initialNode != null && this.untakenNodes.Contains(initialNode))
						{
							this.untakenNodes.Remove(initialNode);
						}
					}
					List<Predator> allPredators_List = PredatorManager.GetAllPredators_List();
					foreach (Predator predator in allPredators_List)
					{
						Node initialNode2 = predator.GetInitialNode();
						if (initialNode2 != null && this.untakenNodes.Contains(initialNode2))
						{
							this.untakenNodes.Remove(initialNode2);
						}
					}
					Node node = null;
					float num = 0f;
					foreach (Node node2 in this.untakenNodes)
					{
						float num2 = Vector2.Distance(node2.GetPosition_Vector2(), touchPosition);
						if (node == null || num2 < num)
						{
							num = num2;
							node = node2;
						}
					}
					if (node == null)
					{
						this.ignoreTouch = true;
					}
					else
					{
						this.positiveCharger = ObjectPools.GetPoolObject_Editor<PositiveCharger>();
						this.positiveCharger.HighlightObject_Editor();
						this.positiveCharger.SetInitialNode(node);
						LevelEditorUI.UncertifyTrophies();
					}
				}
				else
				{
					this.untakenNodes = NodeManager.GetAllNodes_ClonedList();
					List<Charger> allChargers_List2 = ChargerManager.GetAllChargers_List();
					foreach (Charger charger2 in allChargers_List2)
					{
						if (!(charger2 == this.positiveCharger))
						{
							Node initialNode3 = charger2.GetInitialNode();
							if (initialNode3 != null && this.untakenNodes.Contains(initialNode3))
							{
								this.untakenNodes.Remove(initialNode3);
							}
						}
					}
					List<Predator> allPredators_List2 = PredatorManager.GetAllPredators_List();
					foreach (Predator predator2 in allPredators_List2)
					{
						Node initialNode4 = predator2.GetInitialNode();
						if (initialNode4 != null && this.untakenNodes.Contains(initialNode4))
						{
							this.untakenNodes.Remove(initialNode4);
						}
					}
				}
				break;
			case LevelEditorUI.EditorTool.NegativeCharger:
				this.selectedItemDislodged = true;
				if (this.negativeCharger == null)
				{
					this.untakenNodes = NodeManager.GetAllNodes_ClonedList();
					List<Charger> allChargers_List3 = ChargerManager.GetAllChargers_List();
					foreach (Charger charger3 in allChargers_List3)
					{
						Node initialNode5 = charger3.GetInitialNode();
						if (initialNode5 != null && this.untakenNodes.Contains(initialNode5))
						{
							this.untakenNodes.Remove(initialNode5);
						}
					}
					List<Predator> allPredators_List3 = PredatorManager.GetAllPredators_List();
					foreach (Predator predator3 in allPredators_List3)
					{
						Node initialNode6 = predator3.GetInitialNode();
						if (initialNode6 != null && this.untakenNodes.Contains(initialNode6))
						{
							this.untakenNodes.Remove(initialNode6);
						}
					}
					Node node3 = null;
					float num3 = 0f;
					foreach (Node node4 in this.untakenNodes)
					{
						float num4 = Vector2.Distance(node4.GetPosition_Vector2(), touchPosition);
						if (node3 == null || num4 < num3)
						{
							num3 = num4;
							node3 = node4;
						}
					}
					if (node3 == null)
					{
						this.ignoreTouch = true;
					}
					else
					{
						this.negativeCharger = ObjectPools.GetPoolObject_Editor<NegativeCharger>();
						this.negativeCharger.HighlightObject_Editor();
						this.negativeCharger.SetInitialNode(node3);
						LevelEditorUI.UncertifyTrophies();
					}
				}
				else
				{
					this.untakenNodes = NodeManager.GetAllNodes_ClonedList();
					List<Charger> allChargers_List4 = ChargerManager.GetAllChargers_List();
					foreach (Charger charger4 in allChargers_List4)
					{
						if (!(charger4 == this.negativeCharger))
						{
							Node initialNode7 = charger4.GetInitialNode();
							if (initialNode7 != null && this.untakenNodes.Contains(initialNode7))
							{
								this.untakenNodes.Remove(initialNode7);
							}
						}
					}
					List<Predator> allPredators_List4 = PredatorManager.GetAllPredators_List();
					foreach (Predator predator4 in allPredators_List4)
					{
						Node initialNode8 = predator4.GetInitialNode();
						if (initialNode8 != null && this.untakenNodes.Contains(initialNode8))
						{
							this.untakenNodes.Remove(initialNode8);
						}
					}
				}
				break;
			case LevelEditorUI.EditorTool.Predator:
				this.selectedItemDislodged = true;
				if (this.predator == null)
				{
					this.untakenNodes = NodeManager.GetAllNodes_ClonedList();
					List<Charger> allChargers_List5 = ChargerManager.GetAllChargers_List();
					foreach (Charger charger5 in allChargers_List5)
					{
						Node initialNode9 = charger5.GetInitialNode();
						if (initialNode9 != null && this.untakenNodes.Contains(initialNode9))
						{
							this.untakenNodes.Remove(initialNode9);
						}
					}
					List<Predator> allPredators_List5 = PredatorManager.GetAllPredators_List();
					foreach (Predator predator5 in allPredators_List5)
					{
						Node initialNode10 = predator5.GetInitialNode();
						if (initialNode10 != null && this.untakenNodes.Contains(initialNode10))
						{
							this.untakenNodes.Remove(initialNode10);
						}
					}
					Node node5 = null;
					float num5 = 0f;
					foreach (Node node6 in this.untakenNodes)
					{
						float num6 = Vector2.Distance(node6.GetPosition_Vector2(), touchPosition);
						if (node5 == null || num6 < num5)
						{
							num5 = num6;
							node5 = node6;
						}
					}
					if (node5 == null)
					{
						this.ignoreTouch = true;
					}
					else
					{
						this.predator = ObjectPools.GetPoolObject_Editor<Predator>();
						this.predator.HighlightObject_Editor();
						this.predator.SetInitialNode(node5);
						LevelEditorUI.UncertifyTrophies();
					}
				}
				else
				{
					this.untakenNodes = NodeManager.GetAllNodes_ClonedList();
					List<Charger> allChargers_List6 = ChargerManager.GetAllChargers_List();
					foreach (Charger charger6 in allChargers_List6)
					{
						Node initialNode11 = charger6.GetInitialNode();
						if (initialNode11 != null && this.untakenNodes.Contains(initialNode11))
						{
							this.untakenNodes.Remove(initialNode11);
						}
					}
					List<Predator> allPredators_List6 = PredatorManager.GetAllPredators_List();
					foreach (Predator predator6 in allPredators_List6)
					{
						if (!(predator6 == this.predator))
						{
							Node initialNode12 = predator6.GetInitialNode();
							if (initialNode12 != null && this.untakenNodes.Contains(initialNode12))
							{
								this.untakenNodes.Remove(initialNode12);
							}
						}
					}
				}
				break;
			}
		}
	}

	public override void OnTouchDrag(Vector2 touchPosition)
	{
		base.OnTouchDrag(touchPosition);
		if (this.dragDelegate != null)
		{
			this.dragDelegate();
		}
		if (!this.ignoreTouch)
		{
			if (!this.selectedItemDislodged && (Time.time - this.selectedItemTouchTime > 0.35f || Vector2.Distance(this.baseSelctedItemPosition, touchPosition) > 10f))
			{
				this.selectedItemDislodged = true;
				LevelEditorUI.UncertifyTrophies();
			}
			switch (this.selectedItem)
			{
			case LevelEditorUI.EditorTool.Charge:
				if (this.selectedItemDislodged)
				{
					this.charge.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3((float)Mathf.RoundToInt(touchPosition.x), 5f, (float)Mathf.RoundToInt(touchPosition.y)), 1f));
				}
				break;
			case LevelEditorUI.EditorTool.NodeConnection:
				if (this.nodeConnection != null)
				{
					if (this.nodeConnectionEndNode != null && Vector2.Distance(touchPosition, this.nodeConnectionEndNode.GetPosition_Vector2()) > 7.5f)
					{
						this.nodeConnectionEndNode = null;
						this.nodeConnection.SetNodes(this.nodeConnectionStartNode, null);
					}
					Node node = this.nodeConnectionEndNode;
					Node[] allNodes_Array = NodeManager.GetAllNodes_Array();
					float num = 5f;
					foreach (Node node2 in allNodes_Array)
					{
						if (node2 != this.nodeConnectionStartNode)
						{
							if (!this.nodeConnectionStartNode.IsConnectedTo(node2))
							{
								float num2 = Vector2.Distance(touchPosition, node2.GetPosition_Vector2());
								if (num2 < num)
								{
									num = num2;
									node = node2;
								}
							}
						}
					}
					if (this.nodeConnectionEndNode == null || this.nodeConnectionEndNode != node)
					{
						this.nodeConnectionEndNode = node;
						if (this.nodeConnectionEndNode)
						{
							this.nodeConnection.SetNodes(this.nodeConnectionStartNode, this.nodeConnectionEndNode);
							this.nodeConnection.PositionNodeConnection(this.nodeConnectionStartNode.GetPosition_Vector2(), this.nodeConnectionEndNode.GetPosition_Vector2(), false);
							bool flag = this.nodeConnection.IntersectsWithANode();
							this.nodeConnection.SetPointPosition(1, this.nodeConnectionEndNode.GetPosition_Vector2());
							if (!this.faded && flag)
							{
								this.faded = true;
								this.nodeConnection.colorizer.SetAlpha(0.5f);
							}
							else if (this.faded && !flag)
							{
								this.faded = false;
								this.nodeConnection.colorizer.SetAlpha(1f);
							}
						}
						else
						{
							this.nodeConnection.PositionNodeConnection(this.nodeConnectionStartNode.GetPosition_Vector2(), touchPosition, false);
							bool flag2 = this.nodeConnection.IntersectsWithANode();
							this.nodeConnection.SetPointPosition(1, new Vector2(touchPosition.x, touchPosition.y));
							if (!this.faded && flag2)
							{
								this.faded = true;
								this.nodeConnection.colorizer.SetAlpha(0.5f);
							}
							else if (this.faded && !flag2)
							{
								this.faded = false;
								this.nodeConnection.colorizer.SetAlpha(1f);
							}
						}
					}
					else if (this.faded)
					{
						this.nodeConnection.PositionNodeConnection(this.nodeConnectionStartNode.GetPosition_Vector2(), this.nodeConnectionEndNode.GetPosition_Vector2(), false);
						bool flag3 = this.nodeConnection.IntersectsWithANode();
						if (!flag3)
						{
							this.faded = false;
							this.nodeConnection.colorizer.SetAlpha(1f);
						}
					}
				}
				break;
			case LevelEditorUI.EditorTool.Node:
				if (this.selectedItemDislodged)
				{
					this.node.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3((float)Mathf.RoundToInt(touchPosition.x), 1f, (float)Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				break;
			case LevelEditorUI.EditorTool.ChargeNode:
				if (this.selectedItemDislodged)
				{
					this.chargeNode.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3((float)Mathf.RoundToInt(touchPosition.x), 1f, (float)Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				break;
			case LevelEditorUI.EditorTool.TeleportNode:
				if (this.selectedItemDislodged)
				{
					this.teleportNode.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3((float)Mathf.RoundToInt(touchPosition.x), 1f, (float)Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				break;
			case LevelEditorUI.EditorTool.ClampNode:
				if (this.selectedItemDislodged)
				{
					this.clampNode.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3((float)Mathf.RoundToInt(touchPosition.x), 1f, (float)Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				break;
			case LevelEditorUI.EditorTool.PolymorphNode:
				if (this.selectedItemDislodged)
				{
					this.polymorphNode.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3((float)Mathf.RoundToInt(touchPosition.x), 1f, (float)Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				break;
			case LevelEditorUI.EditorTool.PositiveCharger:
			{
				Node node3 = null;
				float num3 = 0f;
				foreach (Node node4 in this.untakenNodes)
				{
					float num4 = Vector2.Distance(node4.GetPosition_Vector2(), touchPosition);
					if (node3 == null || num4 < num3)
					{
						num3 = num4;
						node3 = node4;
					}
				}
				if (this.positiveCharger.GetInitialNode() != node3)
				{
					LevelEditorUI.UncertifyTrophies();
				}
				this.positiveCharger.SetInitialNode(node3);
				break;
			}
			case LevelEditorUI.EditorTool.NegativeCharger:
			{
				Node node5 = null;
				float num5 = 0f;
				foreach (Node node6 in this.untakenNodes)
				{
					float num6 = Vector2.Distance(node6.GetPosition_Vector2(), touchPosition);
					if (node5 == null || num6 < num5)
					{
						num5 = num6;
						node5 = node6;
					}
				}
				if (this.negativeCharger.GetInitialNode() != node5)
				{
					LevelEditorUI.UncertifyTrophies();
				}
				this.negativeCharger.SetInitialNode(node5);
				break;
			}
			case LevelEditorUI.EditorTool.Predator:
			{
				Node node7 = null;
				float num7 = 0f;
				foreach (Node node8 in this.untakenNodes)
				{
					float num8 = Vector2.Distance(node8.GetPosition_Vector2(), touchPosition);
					if (node7 == null || num8 < num7)
					{
						num7 = num8;
						node7 = node8;
					}
				}
				if (this.predator.GetInitialNode() != node7)
				{
					LevelEditorUI.UncertifyTrophies();
				}
				this.predator.SetInitialNode(node7);
				break;
			}
			}
		}
	}

	public override void OnTouchUp(Vector2 touchPosition)
	{
		base.OnTouchUp(touchPosition);
		if (this.ignoreTouch)
		{
			this.ignoreTouch = false;
		}
		else
		{
			LevelEditorUI.SlideInSelectPanel(default(Vector2));
			switch (this.selectedItem)
			{
			case LevelEditorUI.EditorTool.Charge:
				if (this.selectedItemDislodged)
				{
					this.charge.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3((float)Mathf.RoundToInt(touchPosition.x), 5f, (float)Mathf.RoundToInt(touchPosition.y)), 1f));
				}
				LevelEditorUI.UpdateSelectPanel_Charge(this.charge);
				break;
			case LevelEditorUI.EditorTool.NodeConnection:
				if (this.nodeConnection)
				{
					if (this.nodeConnectionStartNode != null && this.nodeConnectionEndNode != null)
					{
						this.nodeConnection.InitializeNodeConnection(this.nodeConnectionStartNode, this.nodeConnectionEndNode, false);
						LevelEditorUI.UpdateSelectPanel_NodeConnection(this.nodeConnection);
						LevelEditorUI.UncertifyTrophies();
					}
					else
					{
						this.nodeConnection.DecommissionObject();
						LevelEditorUI.SlideOutSelectPanel();
					}
				}
				break;
			case LevelEditorUI.EditorTool.Node:
				if (this.selectedItemDislodged)
				{
					this.node.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3((float)Mathf.RoundToInt(touchPosition.x), 1f, (float)Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				LevelEditorUI.UpdateSelectPanel_Node(this.node);
				break;
			case LevelEditorUI.EditorTool.ChargeNode:
				if (this.selectedItemDislodged)
				{
					this.chargeNode.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3((float)Mathf.RoundToInt(touchPosition.x), 1f, (float)Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				LevelEditorUI.UpdateSelectPanel_ChargeNode(this.chargeNode);
				break;
			case LevelEditorUI.EditorTool.TeleportNode:
				if (this.selectedItemDislodged)
				{
					this.teleportNode.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3((float)Mathf.RoundToInt(touchPosition.x), 1f, (float)Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				LevelEditorUI.UpdateSelectPanel_TeleportNode(this.teleportNode);
				break;
			case LevelEditorUI.EditorTool.ClampNode:
				if (this.selectedItemDislodged)
				{
					this.clampNode.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3((float)Mathf.RoundToInt(touchPosition.x), 1f, (float)Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				LevelEditorUI.UpdateSelectPanel_ClampNode(this.clampNode);
				break;
			case LevelEditorUI.EditorTool.PolymorphNode:
				if (this.selectedItemDislodged)
				{
					this.polymorphNode.SetPosition(LevelEditorSelectionManager.ClampPosition(new Vector3((float)Mathf.RoundToInt(touchPosition.x), 1f, (float)Mathf.RoundToInt(touchPosition.y)), 2f));
				}
				LevelEditorUI.UpdateSelectPanel_PolymorphNode(this.polymorphNode);
				break;
			case LevelEditorUI.EditorTool.PositiveCharger:
				LevelEditorUI.UpdateSelectPanel_PositiveCharger(this.positiveCharger);
				break;
			case LevelEditorUI.EditorTool.NegativeCharger:
				LevelEditorUI.UpdateSelectPanel_NegativeCharger(this.negativeCharger);
				break;
			case LevelEditorUI.EditorTool.Predator:
				LevelEditorUI.UpdateSelectPanel_Predator(this.predator);
				break;
			}
			LevelEditorUI.SetCurrentTool(LevelEditorUI.EditorTool.Select);
		}
	}

	public static void SetSelectedObject(LevelEditorUI.EditorTool objectType, GameObject obj)
	{
		if (!(LevelEditorSelectionManager.instance == null))
		{
			if (LevelEditorSelectionManager.instance.specialActionDelegate == null)
			{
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

	public static void OnTouchDown_DecreaseXPosition(UISlice9 sender)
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
			LevelEditorSelectionManager.instance.dragDelegate += new LevelEditorSelectionManager.TouchDelegate(LevelEditorSelectionManager.OnTouchDrag_DecreaseXPosition);
		}
	}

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

	public static void OnTouchUp_DecreaseXPosition(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			sender.setSpriteImage("Left Button.png");
			LevelEditorSelectionManager.instance.dragDelegate -= new LevelEditorSelectionManager.TouchDelegate(LevelEditorSelectionManager.OnTouchDrag_DecreaseXPosition);
		}
	}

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
			LevelEditorSelectionManager.instance.dragDelegate += new LevelEditorSelectionManager.TouchDelegate(LevelEditorSelectionManager.OnTouchDrag_IncreaseXPosition);
		}
	}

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
			LevelEditorSelectionManager.instance.dragDelegate -= new LevelEditorSelectionManager.TouchDelegate(LevelEditorSelectionManager.OnTouchDrag_IncreaseXPosition);
		}
	}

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
			LevelEditorSelectionManager.instance.dragDelegate += new LevelEditorSelectionManager.TouchDelegate(LevelEditorSelectionManager.OnTouchDrag_DecreaseYPosition);
		}
	}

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
			LevelEditorSelectionManager.instance.dragDelegate -= new LevelEditorSelectionManager.TouchDelegate(LevelEditorSelectionManager.OnTouchDrag_DecreaseYPosition);
		}
	}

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
			LevelEditorSelectionManager.instance.dragDelegate += new LevelEditorSelectionManager.TouchDelegate(LevelEditorSelectionManager.OnTouchDrag_IncreaseYPosition);
		}
	}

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
			LevelEditorSelectionManager.instance.dragDelegate -= new LevelEditorSelectionManager.TouchDelegate(LevelEditorSelectionManager.OnTouchDrag_IncreaseYPosition);
		}
	}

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
					int num = LevelEditorSelectionManager.instance.chargeNode.GetNeededCharge() - 1;
					if (num == 0)
					{
						num--;
					}
					LevelEditorSelectionManager.instance.chargeNode.SetNeededCharge(num);
					LevelEditorUI.UpdateSelectPanel_ChargeNode(LevelEditorSelectionManager.instance.chargeNode);
				}
				LevelEditorUI.UncertifyTrophies();
				LevelEditorSelectionManager.instance.dragDelegate += new LevelEditorSelectionManager.TouchDelegate(LevelEditorSelectionManager.OnTouchDrag_DecreaseCharge);
			}
		}
	}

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
						int num = LevelEditorSelectionManager.instance.chargeNode.GetNeededCharge() - 1;
						if (num == 0)
						{
							num--;
						}
						LevelEditorSelectionManager.instance.chargeNode.SetNeededCharge(num);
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
			LevelEditorSelectionManager.instance.dragDelegate -= new LevelEditorSelectionManager.TouchDelegate(LevelEditorSelectionManager.OnTouchDrag_DecreaseCharge);
		}
	}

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
					int num = LevelEditorSelectionManager.instance.chargeNode.GetNeededCharge() + 1;
					if (num == 0)
					{
						num++;
					}
					LevelEditorSelectionManager.instance.chargeNode.SetNeededCharge(num);
					LevelEditorUI.UpdateSelectPanel_ChargeNode(LevelEditorSelectionManager.instance.chargeNode);
				}
				LevelEditorUI.UncertifyTrophies();
				LevelEditorSelectionManager.instance.dragDelegate += new LevelEditorSelectionManager.TouchDelegate(LevelEditorSelectionManager.OnTouchDrag_IncreaseCharge);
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
						int num = LevelEditorSelectionManager.instance.chargeNode.GetNeededCharge() + 1;
						if (num == 0)
						{
							num++;
						}
						LevelEditorSelectionManager.instance.chargeNode.SetNeededCharge(num);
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
			LevelEditorSelectionManager.instance.dragDelegate -= new LevelEditorSelectionManager.TouchDelegate(LevelEditorSelectionManager.OnTouchDrag_IncreaseCharge);
		}
	}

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
			Vector2 touchPositionConvertedToScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
			touchPositionConvertedToScreenSpace = new Vector2(touchPositionConvertedToScreenSpace.x / 150f * (float)Camera.main.pixelWidth, (100f - touchPositionConvertedToScreenSpace.y) / 100f * (float)Camera.main.pixelHeight);
			if (((UITouchableSprite)sender).hitTest(touchPositionConvertedToScreenSpace))
			{
				switch (LevelEditorSelectionManager.instance.selectedItem)
				{
				case LevelEditorUI.EditorTool.Charge:
					if (LevelEditorSelectionManager.instance.charge != null)
					{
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
					return;
				}
				LevelEditorUI.UncertifyTrophies();
				LevelEditorUI.SlideOutSelectPanel();
			}
		}
	}

	public static void OnTouchDown_SwitchShape(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			LevelEditorSelectionManager.UIInterceptedTouchDown();
			SoundManager.PlayDumbSound(SoundManager.doubleClickDownClip);
			sender.setSpriteImage(sender.getSpriteImageName().Replace(".png", " Inverted.png"));
		}
	}

	public static void OnTouchUp_SwitchShape(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			sender.setSpriteImage(sender.getSpriteImageName().Replace(" Inverted.png", ".png"));
			Vector2 touchPositionConvertedToScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
			touchPositionConvertedToScreenSpace = new Vector2(touchPositionConvertedToScreenSpace.x / 150f * (float)Camera.main.pixelWidth, (100f - touchPositionConvertedToScreenSpace.y) / 100f * (float)Camera.main.pixelHeight);
			if (((UITouchableSprite)sender).hitTest(touchPositionConvertedToScreenSpace))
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

	public static void OnTouchUp_SwitchRotation(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			sender.setSpriteImage(sender.getSpriteImageName().Replace(" Inverted.png", ".png"));
			Vector2 touchPositionConvertedToScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
			touchPositionConvertedToScreenSpace = new Vector2(touchPositionConvertedToScreenSpace.x / 150f * (float)Camera.main.pixelWidth, (100f - touchPositionConvertedToScreenSpace.y) / 100f * (float)Camera.main.pixelHeight);
			if (((UITouchableSprite)sender).hitTest(touchPositionConvertedToScreenSpace))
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

	public static void OnTouchUp_PairTeleportNode(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			Vector2 touchPositionConvertedToScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
			touchPositionConvertedToScreenSpace = new Vector2(touchPositionConvertedToScreenSpace.x / 150f * (float)Camera.main.pixelWidth, (100f - touchPositionConvertedToScreenSpace.y) / 100f * (float)Camera.main.pixelHeight);
			if (((UITouchableSprite)sender).hitTest(touchPositionConvertedToScreenSpace))
			{
				LevelEditorUI.SlideOutSelectPanel();
				LevelEditorSelectionManager.instance.specialActionDelegate += new LevelEditorSelectionManager.TouchDelegate(LevelEditorSelectionManager.instance.PairTeleportNodeDelegate);
				LevelEditorUI.UncertifyTrophies();
			}
			else
			{
				sender.SetCenterColor(Color.white);
				((UITextInstance)sender.userData).setColorForAllLetters(Color.black);
			}
		}
	}

	private void PairTeleportNodeDelegate()
	{
		LevelEditorUI.SlideInSelectPanel(default(Vector2));
		this.specialActionDelegate -= new LevelEditorSelectionManager.TouchDelegate(this.PairTeleportNodeDelegate);
		LevelEditorUI.DehighlightPairNodeButton();
		if (this.teleportNode == null)
		{
			return;
		}
		List<TeleportNode> allNodesOfType = NodeManager.GetAllNodesOfType<TeleportNode>();
		Vector2 touchPositionConvertedToScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
		TeleportNode teleportNode = null;
		float num = 0f;
		foreach (TeleportNode teleportNode2 in allNodesOfType)
		{
			if (!(teleportNode2 == this.teleportNode))
			{
				float num2 = Vector2.Distance(teleportNode2.GetPosition_Vector2(), touchPositionConvertedToScreenSpace);
				if (teleportNode == null || num2 < num)
				{
					teleportNode = teleportNode2;
					num = num2;
				}
			}
		}
		if (teleportNode != null && num < 5f)
		{
			LevelEditorSelectionManager.instance.teleportNode.DehighlightObject_Editor();
			this.teleportNode.SetTeleportNode(teleportNode);
			teleportNode.SetTeleportNode(this.teleportNode);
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

	public static void OnTouchUp_ChooseInitialDirectionNode(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			Vector2 touchPositionConvertedToScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
			touchPositionConvertedToScreenSpace = new Vector2(touchPositionConvertedToScreenSpace.x / 150f * (float)Camera.main.pixelWidth, (100f - touchPositionConvertedToScreenSpace.y) / 100f * (float)Camera.main.pixelHeight);
			if (((UITouchableSprite)sender).hitTest(touchPositionConvertedToScreenSpace))
			{
				LevelEditorUI.SlideOutSelectPanel();
				LevelEditorSelectionManager.instance.specialActionDelegate += new LevelEditorSelectionManager.TouchDelegate(LevelEditorSelectionManager.instance.ChooseInitialDirectionNodeDelegate);
				LevelEditorUI.UncertifyTrophies();
			}
			else
			{
				sender.SetCenterColor(Color.white);
				((UITextInstance)sender.userData).setColorForAllLetters(Color.black);
			}
		}
	}

	private void ChooseInitialDirectionNodeDelegate()
	{
		LevelEditorUI.SlideInSelectPanel(default(Vector2));
		this.specialActionDelegate -= new LevelEditorSelectionManager.TouchDelegate(this.ChooseInitialDirectionNodeDelegate);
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
		Node node = null;
		if (charger != null)
		{
			node = charger.GetInitialNode();
		}
		else if (predator != null)
		{
			node = predator.GetInitialNode();
		}
		List<NodeConnection> connections = node.GetConnections();
		Node node2 = null;
		float num = 0f;
		foreach (NodeConnection nodeConnection in connections)
		{
			Node otherNode = nodeConnection.GetOtherNode(node);
			float num2 = Vector2.Distance(otherNode.GetPosition_Vector2(), touchPositionConvertedToScreenSpace);
			if (node2 == null || num2 < num)
			{
				node2 = otherNode;
				num = num2;
			}
		}
		if (node2 != null)
		{
			if (charger != null)
			{
				charger.SetInitialTargetNode(node2);
			}
			else if (predator != null)
			{
				predator.SetInitialTargetNode(node2);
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

	public static void OnTouchUp_Permanent(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			sender.SetCenterColor(Color.white);
			((UITextInstance)sender.userData).setColorForAllLetters(Color.black);
			Vector2 touchPositionConvertedToScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
			touchPositionConvertedToScreenSpace = new Vector2(touchPositionConvertedToScreenSpace.x / 150f * (float)Camera.main.pixelWidth, (100f - touchPositionConvertedToScreenSpace.y) / 100f * (float)Camera.main.pixelHeight);
			if (((UITouchableSprite)sender).hitTest(touchPositionConvertedToScreenSpace))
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

	public static void OnTouchUp_SelectNode(UISlice9 sender)
	{
		if (LevelEditorSelectionManager.instance != null)
		{
			SoundManager.PlayDumbSound(SoundManager.doubleClickUpClip);
			sender.SetCenterColor(Color.white);
			((UITextInstance)sender.userData).setColorForAllLetters(Color.black);
			Vector2 touchPositionConvertedToScreenSpace = TouchManager.GetTouchPositionConvertedToScreenSpace();
			touchPositionConvertedToScreenSpace = new Vector2(touchPositionConvertedToScreenSpace.x / 150f * (float)Camera.main.pixelWidth, (100f - touchPositionConvertedToScreenSpace.y) / 100f * (float)Camera.main.pixelHeight);
			if (((UITouchableSprite)sender).hitTest(touchPositionConvertedToScreenSpace))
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

	private static Vector2 ClampPosition(Vector2 position, float bezzel)
	{
		if (position.x - bezzel < 12f && position.y + bezzel > 88f)
		{
			float num = 12f - position.x;
			float num2 = position.y - 88f;
			if (num < num2)
			{
				return new Vector2(12f + bezzel, Mathf.Clamp(position.y, 0f + bezzel, 100f - bezzel));
			}
			return new Vector2(Mathf.Clamp(position.x, 0f + bezzel, 150f - bezzel), 88f - bezzel);
		}
		else
		{
			if (position.x + bezzel > 138f && position.y + bezzel > 88f)
			{
				float num3 = position.x - 138f;
				float num4 = position.y - 88f;
				if (num3 < num4)
				{
					return new Vector2(138f - bezzel, Mathf.Clamp(position.y, 0f + bezzel, 100f - bezzel));
				}
				return new Vector2(Mathf.Clamp(position.x, 0f + bezzel, 150f - bezzel), 88f - bezzel);
			}
			else
			{
				return new Vector2(Mathf.Clamp(position.x, 0f + bezzel, 150f - bezzel), Mathf.Clamp(position.y, 0f + bezzel, 100f - bezzel));
			}
		}
	}

	private static Vector3 ClampPosition(Vector3 position, float bezzel)
	{
		Vector2 vector = LevelEditorSelectionManager.ClampPosition(new Vector2(position.x, position.z), bezzel);
		return new Vector3(vector.x, position.y, vector.y);
	}

	private delegate void TouchDelegate();
}
