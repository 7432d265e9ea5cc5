/*
 * Holds the level being played in static state and converts between Level data and scene objects.
 * LoadLevel must run before any other member, because every getter and both construct methods read
 * the stored level. BuildLevelFromEditor reads tagged scene objects into a new Level.
 * ConstructLevel and ConstructLevel_Editor do the reverse: they take objects from ObjectPools and
 * set them up, placing the node kinds before connections, chargers and predators, which find their
 * nodes by position through NodeManager. RestartLevel runs a coroutine on the camera's instance
 * that clears the pools, waits one second, restarts game tracking and rebuilds the same level.
 */
using UnityEngine;
using System.Collections;

public class LevelConstructor : MonoBehaviour
{
	/// <summary>
	/// Shared by every static member and null until LoadLevel is called, so calling a getter or
	/// construct method earlier throws a NullReferenceException.
	/// </summary>
	private static Level currentLevel;

	// the indexing location of the level in the overall level plan
	private static Vector2 levelIndex;

	/*----------------------------------------------------------------------------
	|--  LoadLevel()
	|
	|   Resets the current level data with the data from the inputed level object.
	 ----------------------------------------------------------------------------*/
	public static void LoadLevel(Level levelData)
	{
		// Replaces the whole stored level, so any later construct call builds from this data.
		currentLevel = levelData;
		// Vector2.zero marks the cached index as not yet computed, so GetLevelIndex parses the new
		// level's name on its next call instead of returning the previous level's index.
		levelIndex = Vector2.zero;
		// update the hint text only on a fresh start
		HintUI.SetHintText(currentLevel.hintText, currentLevel.hintTextDelay, currentLevel.hintTextPosition);
	}

	/*----------------------------------------------------------------------------
	|--  GetLevelName()
	|
	|   Returns the string containing the level name/reference number.
	 ----------------------------------------------------------------------------*/
	public static string GetLevelName()
	{
		// Like the other getters, this reads the stored Level directly and never caches or copies
		// the value.
		return currentLevel.levelName;
	}

	/*----------------------------------------------------------------------------
	|--  GetLevelActionsTrophy()
	|
	|   Returns the amount of actions required to obtain a trophy grade.
	 ----------------------------------------------------------------------------*/
	public static int GetLevelActionsTrophy()
	{
		// Compared by callers against a count of player actions, per the header, and returned
		// unchanged from the level data.
		return currentLevel.actionTrophy;
	}

	/*----------------------------------------------------------------------------
	|--  GetLevelTimeTrophy()
	|
	|   Returns the amount of ticks required to obtain a trophy grade.
	 ----------------------------------------------------------------------------*/
	public static int GetLevelTimeTrophy()
	{
		// Measured in ticks, per the header, and returned unchanged from the level data.
		return currentLevel.timeTrophy;
	}

	/*----------------------------------------------------------------------------
	|--  GetLevelIndex()
	|
	|   Returns the indexing location of the level in the overall level plan. Uses
	|   the level name to determine.
	 ----------------------------------------------------------------------------*/
	public static Vector2 GetLevelIndex()
	{
		// Zero is used as the "not parsed" marker, so a level whose name parses to (0, 0) is
		// parsed again on every call. The result is the same each time.
		if(levelIndex == Vector2.zero)
		{
			// Drops the first six characters of the name and keeps the rest, which must have the
			// form "number-number". A name shorter than six characters makes Remove throw.
			string aIndex = currentLevel.levelName.Remove(0, 6);
			// With no '-' in the remainder, IndexOf returns -1 and the Substring call below
			// throws.
			int seperatorIndex = aIndex.IndexOf('-');

			// Converts both one-based numbers to zero-based. For a remainder of "3-12", the
			// separator is at index 1, "3" gives 2 and "12" gives 11, so the index is (2, 11).
			// Anything that is not digits makes int.Parse throw a FormatException.
			levelIndex = new Vector2(int.Parse(aIndex.Substring(0, seperatorIndex)) - 1, int.Parse(aIndex.Substring(seperatorIndex + 1)) - 1);
		}

		return levelIndex;
	}

	/*----------------------------------------------------------------------------
	|--  BuildLevelFromEditor()
	|
	|   Builds the level data from the editor as a level object.
	 ----------------------------------------------------------------------------*/
	public static Level BuildLevelFromEditor()
	{
		Level level = new Level();

		// FindGameObjectsWithTag returns only active objects with the tag, and an empty array when
		// there are none. Inactive objects in the scene are therefore not saved.
		GameObject[] nodes = GameObject.FindGameObjectsWithTag("Node");

		for(int i = 0; i < nodes.Length; i++)
		{
			// Assumes every "Node"-tagged object carries a Node component. If one does not,
			// GetComponent returns null and the next line throws.
			Node nodeRef = nodes[i].GetComponent<Node>();
			Level.Node node = new Level.Node();
			node.position = new SerializableVector2(nodeRef.GetPosition_Vector2());
			node.shape = nodeRef.GetNodeShape();
			node.direction = nodeRef.GetRotationDirection();
			level.nodes.Add(node);
		}

		// The same array variable is reused for each node tag, and each loop appends to a
		// different list on the Level.
		nodes = GameObject.FindGameObjectsWithTag("Teleport Node");

		for(int i = 0; i < nodes.Length; i++)
		{
			TeleportNode nodeRef = nodes[i].GetComponent<TeleportNode>();
			Level.TeleportNode node = new Level.TeleportNode();
			node.position = new SerializableVector2(nodeRef.GetPosition_Vector2());

			// An unpaired teleport node leaves pairNodePosition as Level.TeleportNode sets it. On
			// load, that position is looked up and the node stays unpaired if nothing is found.
			if(nodeRef.GetTeleportNode() != null)
				node.pairNodePosition = new SerializableVector2(nodeRef.GetTeleportNode().GetPosition_Vector2());

			node.shape = nodeRef.GetNodeShape();
			node.direction = nodeRef.GetRotationDirection();
			level.teleportNodes.Add(node);
		}

		nodes = GameObject.FindGameObjectsWithTag("Charge Node");

		for(int i = 0; i < nodes.Length; i++)
		{
			ChargeNode nodeRef = nodes[i].GetComponent<ChargeNode>();
			Level.ChargeNode node = new Level.ChargeNode();
			node.position = new SerializableVector2(nodeRef.GetPosition_Vector2());
			node.neededCharge = nodes[i].GetComponent<ChargeNode>().GetNeededCharge();
			node.shape = nodeRef.GetNodeShape();
			node.direction = nodeRef.GetRotationDirection();
			level.chargeNodes.Add(node);
		}

		nodes = GameObject.FindGameObjectsWithTag("Clamp Node");

		for(int i = 0; i < nodes.Length; i++)
		{
			ClampNode nodeRef = nodes[i].GetComponent<ClampNode>();
			Level.ClampNode node = new Level.ClampNode();
			node.position = new SerializableVector2(nodeRef.GetPosition_Vector2());
			node.shape = nodeRef.GetNodeShape();
			node.direction = nodeRef.GetRotationDirection();
			level.clampNodes.Add(node);
		}

		nodes = GameObject.FindGameObjectsWithTag("Polymorph Node");

		for(int i = 0; i < nodes.Length; i++)
		{
			PolymorphNode nodeRef = nodes[i].GetComponent<PolymorphNode>();
			// Polymorph nodes save only position and direction. Unlike the other node kinds, no
			// shape is stored, and ConstructLevel passes none back.
			Level.PolymorphNode node = new Level.PolymorphNode();
			node.position = new SerializableVector2(nodeRef.GetPosition_Vector2());
			node.direction = nodeRef.GetRotationDirection();
			level.polymorphNodes.Add(node);
		}

		GameObject[] charges = GameObject.FindGameObjectsWithTag("Charge");

		for(int i = 0; i < charges.Length; i++)
		{
			Level.Charge charge = new Level.Charge();
			// The world x and z become the 2D position and the height (y) is dropped, so objects
			// are saved on the horizontal plane.
			charge.position = new SerializableVector2(charges[i].transform.position.x, charges[i].transform.position.z);
			level.charges.Add(charge);
		}

		GameObject[] nodeConnections = GameObject.FindGameObjectsWithTag("Node Connection");

		for(int i = 0; i < nodeConnections.Length; i++)
		{
			Level.NodeConnection connection = new Level.NodeConnection();
			NodeConnection connectionRef = nodeConnections[i].GetComponent<NodeConnection>();
			// Connections are saved as the positions of their two end nodes, not as references.
			// When loading, NodeManager.GetNodeAtPosition turns each position back into a node, so
			// node positions must be unique for links to resolve to the right node.
			connection.node1Position = new SerializableVector2(connectionRef.GetNodes().first.GetPosition_Vector2());
			connection.node2Position = new SerializableVector2(connectionRef.GetNodes().second.GetPosition_Vector2());
			connection.permanent = connectionRef.GetPermanentConnection();
			level.nodeConnections.Add(connection);
		}

		GameObject[] positiveChargers = GameObject.FindGameObjectsWithTag("Positive Charger");

		for(int i = 0; i < positiveChargers.Length; i++)
		{
			Level.PositiveCharger charger = new Level.PositiveCharger();
			PositiveCharger chargerRef = positiveChargers[i].GetComponent<PositiveCharger>();
			// The charger's own transform position is saved. When loading, it is resolved to the
			// node at that spot, so a charger must sit exactly on a node's position.
			charger.position = new SerializableVector2(positiveChargers[i].transform.position.x, positiveChargers[i].transform.position.z);
			// With no initial target, initialTargetNodePosition keeps its default from
			// Level.PositiveCharger.
			if(chargerRef.GetInitialTargetNode() != null)
				charger.initialTargetNodePosition = new SerializableVector2(chargerRef.GetInitialTargetNode().GetPosition_Vector2());
			level.positiveChargers.Add(charger);
		}

		GameObject[] negativeChargers = GameObject.FindGameObjectsWithTag("Negative Charger");

		for(int i = 0; i < negativeChargers.Length; i++)
		{
			Level.NegativeCharger charger = new Level.NegativeCharger();
			NegativeCharger chargerRef = negativeChargers[i].GetComponent<NegativeCharger>();
			charger.position = new SerializableVector2(negativeChargers[i].transform.position.x, negativeChargers[i].transform.position.z);
			if(chargerRef.GetInitialTargetNode() != null)
				charger.initialTargetNodePosition = new SerializableVector2(chargerRef.GetInitialTargetNode().GetPosition_Vector2());
			level.negativeChargers.Add(charger);
		}

		GameObject[] predators = GameObject.FindGameObjectsWithTag("Predator");

		for(int i = 0; i < predators.Length; i++)
		{
			Level.Predator predator = new Level.Predator();
			Predator predatorRef = predators[i].GetComponent<Predator>();
			// Saved like the chargers: x and z of the transform, later resolved to a node by
			// position.
			predator.position = new SerializableVector2(predators[i].transform.position.x, predators[i].transform.position.z);
			if(predatorRef.GetInitialTargetNode() != null)
				predator.initialTargetNodePosition = new SerializableVector2(predatorRef.GetInitialTargetNode().GetPosition_Vector2());
			level.predators.Add(predator);
		}

		return level;
	}

	/*----------------------------------------------------------------------------
	|--  ConstructLevel_Editor()
	|
	|   Constructs the level from the current level's level data. (Used in editor)
	 ----------------------------------------------------------------------------*/
	public static void ConstructLevel_Editor()
	{
		// The editor build takes objects from the editor pools and sets each field through its
		// setter, while ConstructLevel uses each type's Initialize method.
		foreach(Level.Node node in currentLevel.nodes)
		{
			Node newNode = ObjectPools.GetPoolObject_Editor<Node>();
			newNode.SetPosition(node.GetPosition());
			newNode.SetNodeShape(node.shape);
			newNode.SetRotationDirection(node.direction);
		}

		foreach(Level.ChargeNode cNode in currentLevel.chargeNodes)
		{
			ChargeNode chargeNode = ObjectPools.GetPoolObject_Editor<ChargeNode>();
			chargeNode.SetPosition(cNode.GetPosition());
			chargeNode.SetNeededCharge(cNode.neededCharge);
			chargeNode.SetNodeShape(cNode.shape);
			chargeNode.SetRotationDirection(cNode.direction);
		}

		foreach(Level.TeleportNode tNode in currentLevel.teleportNodes)
		{
			TeleportNode teleportNode = ObjectPools.GetPoolObject_Editor<TeleportNode>();
			// The node found at the pair position is cast to TeleportNode, so if a different node
			// kind sits there the cast throws an InvalidCastException.
			Node pairNode = NodeManager.GetNodeAtPosition(tNode.GetPairNodePosition());
			teleportNode.SetPosition(tNode.GetPosition());
			if(pairNode != null)
			{
				// Links both directions, so the pair is fully joined as long as either of its two
				// entries finds the other when it is placed.
				teleportNode.SetTeleportNode((TeleportNode) pairNode);
				((TeleportNode) pairNode).SetTeleportNode(teleportNode);
			}
			teleportNode.SetNodeShape(tNode.shape);
			teleportNode.SetRotationDirection(tNode.direction);
		}

		foreach(Level.ClampNode cNode in currentLevel.clampNodes)
		{
			ClampNode clampNode = ObjectPools.GetPoolObject_Editor<ClampNode>();
			clampNode.SetPosition(cNode.GetPosition());
			clampNode.SetNodeShape(cNode.shape);
			clampNode.SetRotationDirection(cNode.direction);
		}

		foreach(Level.PolymorphNode pNode in currentLevel.polymorphNodes)
		{
			PolymorphNode polymorphNode = ObjectPools.GetPoolObject_Editor<PolymorphNode>();
			polymorphNode.SetPosition(pNode.GetPosition());
			polymorphNode.SetRotationDirection(pNode.direction);
		}

		foreach(Level.Charge c in currentLevel.charges)
		{
			Charge charge = ObjectPools.GetPoolObject_Editor<Charge>();
			charge.SetPosition(c.GetPosition());
		}

		// Placed after every node kind so that both end positions can be resolved to nodes already
		// in the scene.
		foreach(Level.NodeConnection nodeConnection in currentLevel.nodeConnections)
		{
			NodeConnection connection = ObjectPools.GetPoolObject_Editor<NodeConnection>();
			connection.InitializeNodeConnection(NodeManager.GetNodeAtPosition(nodeConnection.GetNode1Position()), NodeManager.GetNodeAtPosition(nodeConnection.GetNode2Position()), nodeConnection.permanent);
		}

		foreach(Level.PositiveCharger charger in currentLevel.positiveChargers)
		{
			PositiveCharger positiveCharger = ObjectPools.GetPoolObject_Editor<PositiveCharger>();
			// The charger's initial node is the node at the charger's saved position. If none is
			// found, GetInitialNode below returns null and the shape copy throws.
			positiveCharger.SetInitialNode(NodeManager.GetNodeAtPosition(charger.GetPosition()));
			positiveCharger.SetInitialTargetNode(NodeManager.GetNodeAtPosition(charger.GetInitialTargetNodePosition()));
			// The charger takes its shape from the node it starts on, not from saved data.
			positiveCharger.SetShape(positiveCharger.GetInitialNode().GetNodeShape());
		}

		foreach(Level.NegativeCharger charger in currentLevel.negativeChargers)
		{
			NegativeCharger negativeCharger = ObjectPools.GetPoolObject_Editor<NegativeCharger>();
			negativeCharger.SetInitialNode(NodeManager.GetNodeAtPosition(charger.GetPosition()));
			negativeCharger.SetInitialTargetNode(NodeManager.GetNodeAtPosition(charger.GetInitialTargetNodePosition()));
			negativeCharger.SetShape(negativeCharger.GetInitialNode().GetNodeShape());
		}

		foreach(Level.Predator predator in currentLevel.predators)
		{
			// Predators get an initial node and a target but, unlike chargers, no shape.
			Predator newPredator = ObjectPools.GetPoolObject_Editor<Predator>();
			newPredator.SetInitialNode(NodeManager.GetNodeAtPosition(predator.GetPosition()));
			newPredator.SetInitialTargetNode(NodeManager.GetNodeAtPosition(predator.GetInitialTargetNodePosition()));
		}
	}

	/*----------------------------------------------------------------------------
	|--  ConstructLevel()
	|
	|   Constructs the level from the current level's level data.
	 ----------------------------------------------------------------------------*/
	public static void ConstructLevel()
	{
		// Same build order as the editor version: nodes first, then links, chargers and predators
		// that look up those nodes by position.
		foreach(Level.Node node in currentLevel.nodes)
		{
			Node newNode = ObjectPools.GetPoolObject<Node>();
			newNode.InitializeNode(node.GetPosition(), node.shape, node.direction);
		}

		foreach(Level.ChargeNode cNode in currentLevel.chargeNodes)
		{
			ChargeNode chargeNode = ObjectPools.GetPoolObject<ChargeNode>();
			chargeNode.InitializeChargeNode(cNode.GetPosition(), cNode.neededCharge, cNode.shape, cNode.direction);
		}

		foreach(Level.TeleportNode tNode in currentLevel.teleportNodes)
		{
			TeleportNode teleportNode = ObjectPools.GetPoolObject<TeleportNode>();
			Node pairNode = NodeManager.GetNodeAtPosition(tNode.GetPairNodePosition());
			if(pairNode != null)
			{
				// Passes the found node as this node's pair and then points the pair back, so both
				// ends reference each other.
				teleportNode.InitializeTeleportNode(tNode.GetPosition(), (TeleportNode) pairNode, tNode.shape, tNode.direction);
				((TeleportNode) pairNode).SetTeleportNode(teleportNode);
			}
			else
				teleportNode.InitializeTeleportNode(tNode.GetPosition(), null, tNode.shape, tNode.direction);
		}

		foreach(Level.ClampNode cNode in currentLevel.clampNodes)
		{
			ClampNode clampNode = ObjectPools.GetPoolObject<ClampNode>();
			clampNode.InitializeNode(cNode.GetPosition(), cNode.shape, cNode.direction);
		}

		foreach(Level.PolymorphNode pNode in currentLevel.polymorphNodes)
		{
			PolymorphNode polymorphNode = ObjectPools.GetPoolObject<PolymorphNode>();
			polymorphNode.InitializePolymorphNode(pNode.GetPosition(), pNode.direction);
		}

		foreach(Level.Charge c in currentLevel.charges)
		{
			Charge charge = ObjectPools.GetPoolObject<Charge>();
			charge.InitializeCharge(c.GetPosition());
		}

		foreach(Level.NodeConnection nodeConnection in currentLevel.nodeConnections)
		{
			NodeConnection connection = ObjectPools.GetPoolObject<NodeConnection>();
			// An end position with no node gives null to InitializeNodeConnection.
			connection.InitializeNodeConnection(NodeManager.GetNodeAtPosition(nodeConnection.GetNode1Position()), NodeManager.GetNodeAtPosition(nodeConnection.GetNode2Position()), nodeConnection.permanent);
		}

		foreach(Level.PositiveCharger charger in currentLevel.positiveChargers)
		{
			PositiveCharger positiveCharger = ObjectPools.GetPoolObject<PositiveCharger>();
			positiveCharger.InitializePositiveCharger(NodeManager.GetNodeAtPosition(charger.GetPosition()), NodeManager.GetNodeAtPosition(charger.GetInitialTargetNodePosition()));
		}

		foreach(Level.NegativeCharger charger in currentLevel.negativeChargers)
		{
			NegativeCharger negativeCharger = ObjectPools.GetPoolObject<NegativeCharger>();
			negativeCharger.InitializeNegativeCharger(NodeManager.GetNodeAtPosition(charger.GetPosition()), NodeManager.GetNodeAtPosition(charger.GetInitialTargetNodePosition()));
		}

		foreach(Level.Predator predator in currentLevel.predators)
		{
			Predator newPredator = ObjectPools.GetPoolObject<Predator>();
			newPredator.InitializePredator(NodeManager.GetNodeAtPosition(predator.GetPosition()), NodeManager.GetNodeAtPosition(predator.GetInitialTargetNodePosition()));
		}

		// The level's max connection distance is handed to the UI once all objects exist.
		ConnectionDistanceUI.SetMaxDistance(currentLevel.maxDistance);
	}

	/*----------------------------------------------------------------------------
	|--  ClearLevel()
	|
	|   Recalls all pool objects.
	 ----------------------------------------------------------------------------*/
	public static void ClearLevel()
	{
		// Every pooled object goes back to its pool, which removes the whole built level at once.
		ObjectPools.RecallAllPoolObjects();
	}

	/*----------------------------------------------------------------------------
	|--  RestartLevel()
	|
	|   Starts a coroutine that restarts the level with a delay.
	 ----------------------------------------------------------------------------*/
	public static void RestartLevel()
	{
		// A static class cannot run a coroutine itself, so it borrows the camera's MonoBehaviour.
		// If that object is disabled or destroyed, the restart stops partway.
		CameraScript.instance.StartCoroutine(InternalRestartLevel());
	}

	/*----------------------------------------------------------------------------
	|--  StopAllLevelObjects()
	|
	|   Stops all level objects (Chargers, Predators, etc.)
	 ----------------------------------------------------------------------------*/
	public static void StopAllLevelObjects()
	{
		// Only chargers and predators are stopped; nodes, charges and connections stay as they
		// are.
		ChargerManager.StopAllChargers();
		PredatorManager.StopAllPredators();
	}

	/*----------------------------------------------------------------------------
	|--  InternalRestartLevel()
	 ----------------------------------------------------------------------------*/
	private static IEnumerator InternalRestartLevel()
	{
		// Clears before the delay, so the board stays empty for the wait. LoadLevel is not called,
		// so the same level is rebuilt and the hint text is not set again.
		ClearLevel();
		// WaitForSeconds uses scaled time, so the delay lengthens with a smaller Time.timeScale
		// and never ends while it is zero.
		yield return new WaitForSeconds(1f);
		// The game is made active and tracking restarts before the objects are rebuilt, so the
		// level is already marked active when its objects come back.
		GameTracker.SetGameIsActive(true);
		GameTracker.StartTrackingGame();
		ConstructLevel();
	}
}
