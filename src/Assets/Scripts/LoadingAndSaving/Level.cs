using UnityEngine;
using System.Collections.Generic;

//The data of one level, as LevelReaderAndWriter saves it to XML and LevelConstructor builds it
public class Level {

	//Where a pair node or an initial target node is not set: no node stands there
	private static readonly Vector2 NO_POSITION = new Vector2(-1000f, -1000f);

	public string levelName = "";
	public string hintText = "";
	public int hintTextDelay;
	public HintUI.HintPosition hintTextPosition;
	public int actionTrophy;
	public int timeTrophy;
	public int maxDistance;
	public int certifiedActionTrophyMinimum = 1000;
	public int certifiedTimeTrophyMinimum = 1000;

	public List<Node> nodes = new List<Node>();
	public List<TeleportNode> teleportNodes = new List<TeleportNode>();
	public List<ChargeNode> chargeNodes = new List<ChargeNode>();
	public List<ClampNode> clampNodes = new List<ClampNode>();
	public List<PolymorphNode> polymorphNodes = new List<PolymorphNode>();
	public List<Charge> charges = new List<Charge>();
	public List<NodeConnection> nodeConnections = new List<NodeConnection>();
	public List<PositiveCharger> positiveChargers = new List<PositiveCharger>();
	public List<NegativeCharger> negativeChargers = new List<NegativeCharger>();
	public List<Predator> predators = new List<Predator>();

	private static Vector2 PositionOf(SerializableVector2 position) {
		return position == null ? NO_POSITION : position.ToVector2();
	}

	//What every placed object has: its position on the grid
	public class Placement {
		public SerializableVector2 position;
		public Vector2 GetPosition() { return PositionOf(position); }
	}

	public class Node : Placement {
		public Shape shape;
		public ClockDirection direction;
	}

	public class TeleportNode : Node {
		public SerializableVector2 pairNodePosition;
		public Vector2 GetPairNodePosition() { return PositionOf(pairNodePosition); }
	}

	public class ChargeNode : Node {
		public int neededCharge;
	}

	public class ClampNode : Node {}

	public class PolymorphNode : Placement {
		public ClockDirection direction;
	}

	public class Charge : Placement {}

	public class NodeConnection {
		public SerializableVector2 node1Position;
		public SerializableVector2 node2Position;
		public bool permanent;
		public Vector2 GetNode1Position() { return PositionOf(node1Position); }
		public Vector2 GetNode2Position() { return PositionOf(node2Position); }
	}

	//A charger or predator, with the node it first runs towards
	public class Actor : Placement {
		public SerializableVector2 initialTargetNodePosition;
		public Vector2 GetInitialTargetNodePosition() { return PositionOf(initialTargetNodePosition); }
	}

	public class PositiveCharger : Actor {}

	public class NegativeCharger : Actor {}

	public class Predator : Actor {}
}
