using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Keeps one list per concrete pool type and lazily loads the matching prefab from Resources the
/// first time an empty list forces a new object. Callers may only request or return the ten types
/// handled in the type chains below.
/// </summary>
public class ObjectPools : MonoBehaviour {
	
	/// <summary>
	/// Singleton...
	/// </summary>
	public static ObjectPools instance = null;
	
	/// <summary>
	/// These lists belong to the instance. When Awake assigns a new singleton, objects still in the
	/// old instance's lists are no longer handed out.
	/// </summary>
	private List<Node> nodePool = new List<Node>();
	private List<ChargeNode> chargeNodePool = new List<ChargeNode>();
	private List<TeleportNode> teleportNodePool = new List<TeleportNode>();
	private List<ClampNode> clampNodePool = new List<ClampNode>();
	private List<PolymorphNode> polymorphNodePool = new List<PolymorphNode>();
	private List<NodeConnection> nodeConnectionPool = new List<NodeConnection>();
	private List<Charge> chargePool = new List<Charge>();
	private List<PositiveCharger> positiveChargerPool = new List<PositiveCharger>();
	private List<NegativeCharger> negativeChargerPool = new List<NegativeCharger>();
	private List<Predator> predatorPool = new List<Predator>();
	
	/// <summary>
	/// The prefabs are static, so they outlive the singleton and scene loads. They are loaded only
	/// once per run.
	/// </summary>
	private static GameObject nodePrefab;
	private static GameObject chargeNodePrefab;
	private static GameObject teleportNodePrefab;
	private static GameObject clampNodePrefab;
	private static GameObject polymorphNodePrefab;
	private static GameObject nodeConnectionPrefab;
	private static GameObject chargePrefab;
	private static GameObject positiveChargerPrefab;
	private static GameObject negativeChargerPrefab;
	private static GameObject predatorPrefab;
	
	private static bool prefabsInitialized;
	

	// Use this for initialization
	void Awake () {
		// The most recent Awake wins. Every static accessor below returns null or destroys while
		// this is unset.
		instance = this;
	}
	
	
	/// <summary>
	/// A version of this function that forces initialize to be true, because when you generate a powerup from
	/// a PolymorphNode in Editor mode, the Awake function won't be called, (and thus the pieces won't be initialized)...
	/// </summary>
	public static T GetPoolObject_Editor<T>() where T : class, PoolObject {
		if (instance != null) {
			T newPoolObject = null;
			// T must be one of the ten listed types. For any other type the count is 0 and
			// instantiation returns null, so the commission call gets a null object.
			if (instance.GetPoolCount<T>() == 0) {
				newPoolObject = (T) InstantiatePoolObject<T>();
			}
			else {
				// Takes index 0, so pooled objects are reused oldest-returned first. Removing at
				// the front shifts the whole list.
				newPoolObject = (T) instance.RemovePoolObject<T>();
			}
			// Commissions through the editor variant, the only difference from GetPoolObject.
			newPoolObject.CommissionObject_Editor();
			return newPoolObject;
		}
		else {
			return null;
		}
	}
	
	/// <summary>
	/// This function creates a new object from our pool, either taken from the list or instantiated
	/// from a prefab.
	/// </summary>
	public static T GetPoolObject<T>() where T : class, PoolObject {
		// Returns null when no singleton exists, so callers must handle that case.
		if (instance != null) {
			T newPoolObject = null;
			if (instance.GetPoolCount<T>() == 0) {
				newPoolObject = (T) InstantiatePoolObject<T>();
			}
			else {
				newPoolObject = (T) instance.RemovePoolObject<T>();
			}
			newPoolObject.CommissionObject();
			return newPoolObject;
		}
		else {
			return null;
		}
	}
	
	/// <summary>
	/// This adds the given PoolObject back to the pool to be used later.
	/// </summary>
	public static void ReturnPoolObject(PoolObject poolObject) {
		if (instance != null) {
			//Cast the pool onto the proper type and add it to the appropiate list...
			if (poolObject.GetType() == typeof(PolymorphNode)) {
				// Nothing stops the same object being returned twice. It would then sit in the
				// list twice and be handed out twice.
				instance.polymorphNodePool.Add((PolymorphNode) poolObject);
			}
			else if (poolObject.GetType() == typeof(ClampNode)) {
				instance.clampNodePool.Add((ClampNode) poolObject);
			}
			else if (poolObject.GetType() == typeof(TeleportNode)) {
				instance.teleportNodePool.Add((TeleportNode) poolObject);
			}
			else if (poolObject.GetType() == typeof(ChargeNode)) {
				instance.chargeNodePool.Add((ChargeNode) poolObject);
			}			
			else if (poolObject.GetType() == typeof(Node)) {
				instance.nodePool.Add((Node) poolObject);
			}
			else if (poolObject.GetType() == typeof(PositiveCharger)) {
				instance.positiveChargerPool.Add((PositiveCharger) poolObject);
			}
			else if (poolObject.GetType() == typeof(NegativeCharger)) {
				instance.negativeChargerPool.Add((NegativeCharger) poolObject);
			}
			else if (poolObject.GetType() == typeof(Predator)) {
				instance.predatorPool.Add((Predator) poolObject);
			}
			else if (poolObject.GetType() == typeof(NodeConnection)) {
				instance.nodeConnectionPool.Add((NodeConnection) poolObject);
			}
			else if (poolObject.GetType() == typeof(Charge)) {
				instance.chargePool.Add((Charge) poolObject);
			}
		}
		else {
			// With no pool to keep it, the object is destroyed instead.
			Debug.LogWarning ("Destoying Pool Object");
			poolObject.DestroySelf();
		}
	}
	
	/// <summary>
	/// This goes through the scene and recalls all the objects that make up teh pool.....
	/// </summary>
	public static void RecallAllPoolObjects() {
		// FindGameObjectsWithTag only returns active GameObjects. Each tag must be on objects
		// carrying the matching component, or GetComponent yields null and the call throws.
		GameObject[] charges = GameObject.FindGameObjectsWithTag("Charge");
		foreach (GameObject chargeObj in charges) {
			chargeObj.GetComponent<Charge> ().DecommissionObject();
		}
		
		GameObject[] posChargers = GameObject.FindGameObjectsWithTag("Positive Charger");
		foreach (GameObject posChargerObj in posChargers) {
			posChargerObj.GetComponent<PositiveCharger>().DecommissionObject();
		}
		
		GameObject[] negChargers = GameObject.FindGameObjectsWithTag("Negative Charger");
		foreach (GameObject negChargerObj in negChargers) {
			negChargerObj.GetComponent<NegativeCharger>().DecommissionObject();
		}
		
		GameObject[] nodes = GameObject.FindGameObjectsWithTag("Node");
		foreach (GameObject nodeObj in nodes) {
			nodeObj.GetComponent<Node>().DecommissionObject();
		}
		
		GameObject[] chargeNodes = GameObject.FindGameObjectsWithTag("Charge Node");
		foreach (GameObject chargeNodeObj in chargeNodes) {
			chargeNodeObj.GetComponent<ChargeNode>().DecommissionObject();
		}
		
		GameObject[] teleportNodes = GameObject.FindGameObjectsWithTag("Teleport Node");
		foreach (GameObject teleportNodeObj in teleportNodes) {
			teleportNodeObj.GetComponent<TeleportNode>().DecommissionObject();
		}
		
		GameObject[] clampNodes = GameObject.FindGameObjectsWithTag("Clamp Node");
		foreach (GameObject clampNodeObj in clampNodes) {
			clampNodeObj.GetComponent<ClampNode>().DecommissionObject();
		}
		
		GameObject[] polymorphNodes = GameObject.FindGameObjectsWithTag("Polymorph Node");
		foreach (GameObject polymorphNodeObj in polymorphNodes) {
			polymorphNodeObj.GetComponent<PolymorphNode>().DecommissionObject();
		}
		
		GameObject[] predators = GameObject.FindGameObjectsWithTag("Predator");
		foreach (GameObject predatorObj in predators) {
			predatorObj.GetComponent<Predator>().DecommissionObject();
		}
		
		GameObject[] nodeConnections = GameObject.FindGameObjectsWithTag("Node Connection");
		foreach (GameObject nodeConnectionObj in nodeConnections) {
			nodeConnectionObj.GetComponent<NodeConnection>().DecommissionObject();
		}
	}
	
	/// <summary>
	/// This function pops the next available from from the respective pool and returns it to the calling function.
	/// </summary>
	private PoolObject RemovePoolObject<T>() where T : PoolObject {
		// Precondition: the caller has already seen a non-zero count for T. An empty list makes
		// index 0 throw.
		if (typeof(T) == typeof(PolymorphNode)) {
			PolymorphNode poolObject = polymorphNodePool[0];
			polymorphNodePool.RemoveAt(0);
			return poolObject;
		}
		else if (typeof(T) == typeof(ClampNode)) {
			ClampNode poolObject = clampNodePool[0];
			clampNodePool.RemoveAt(0);
			return poolObject;
		}
		else if (typeof(T) == typeof(TeleportNode)) {
			TeleportNode poolObject = teleportNodePool[0];
			teleportNodePool.RemoveAt(0);
			return poolObject;
		}
		else if (typeof(T) == typeof(ChargeNode)) {
			ChargeNode poolObject = chargeNodePool[0];
			chargeNodePool.RemoveAt(0);
			return poolObject;
		}
		else if (typeof(T) == typeof(Node)) {
			Node poolObject = nodePool[0];
			nodePool.RemoveAt(0);
			return poolObject;
		}
		else if (typeof(T) == typeof(PositiveCharger)) {
			PositiveCharger poolObject = positiveChargerPool[0];
			positiveChargerPool.RemoveAt(0);
			return poolObject;
		}
		else if (typeof(T) == typeof(NegativeCharger)) {
			NegativeCharger poolObject = negativeChargerPool[0];
			negativeChargerPool.RemoveAt(0);
			return poolObject;
		}
		else if (typeof(T) == typeof(Predator)) {
			Predator poolObject = predatorPool[0];
			predatorPool.RemoveAt(0);
			return poolObject;
		}
		else if (typeof(T) == typeof(NodeConnection)) {
			NodeConnection poolObject = nodeConnectionPool[0];
			nodeConnectionPool.RemoveAt(0);
			return poolObject;
		}
		else if (typeof(T) == typeof(Charge)) {
			Charge poolObject = chargePool[0];
			chargePool.RemoveAt(0);
			return poolObject;
		}
		else {
			// Reached only for types outside the ten pooled ones.
			return null;
		}
	}
	
	/// <summary>
	/// This returns the number of objects that are currently contained in the pool............
	/// </summary>
	private int GetPoolCount<T>() where T : PoolObject {
		if (typeof(T) == typeof(PolymorphNode)) {
			return polymorphNodePool.Count;
		}
		else if (typeof(T) == typeof(ClampNode)) {
			return clampNodePool.Count;
		}
		else if (typeof(T) == typeof(TeleportNode)) {
			return teleportNodePool.Count;
		}
		else if (typeof(T) == typeof(ChargeNode)) {
			return chargeNodePool.Count;
		}
		else if (typeof(T) == typeof(Node)) {
			return nodePool.Count;
		}
		else if (typeof(T) == typeof(PositiveCharger)) {
			return positiveChargerPool.Count;
		}
		else if (typeof(T) == typeof(NegativeCharger)) {
			return negativeChargerPool.Count;
		}
		else if (typeof(T) == typeof(Predator)) {
			return predatorPool.Count;
		}
		else if (typeof(T) == typeof(NodeConnection)) {
			return nodeConnectionPool.Count;
		}
		else if (typeof(T) == typeof(Charge)) {
			return chargePool.Count;
		}
		
		// Unknown types report 0, which sends the caller to instantiation.
		return 0;
	}
	
	/// <summary>
	/// This function creates a new instance of a pool object from a prefab and returns a reference to it...
	/// </summary>
	private static PoolObject InstantiatePoolObject<T>() where T : PoolObject {
		//If the prefabs aren't initiallized then initialize them...
		if(!prefabsInitialized) {
			// Loading is deferred until an empty pool first needs a fresh object.
			InitializePrefabs();
		}
		
		if (typeof(T) == typeof(PolymorphNode)) {
			// Naming through the component renames its GameObject, replacing Unity's "(Clone)"
			// suffix. A prefab that failed to load is null here and Instantiate fails.
			PolymorphNode newPool = (GameObject.Instantiate(polymorphNodePrefab) as GameObject).GetComponent<PolymorphNode>();
			newPool.name = "Polymorph Node";
			return newPool;
		}
		else if (typeof(T) == typeof(ClampNode)) {
			ClampNode newPool = (GameObject.Instantiate(clampNodePrefab) as GameObject).GetComponent<ClampNode>();
			newPool.name = "Clamp Node";
			return newPool;
		}
		else if (typeof(T) == typeof(TeleportNode)) {
			TeleportNode newPool = (GameObject.Instantiate(teleportNodePrefab) as GameObject).GetComponent<TeleportNode>();
			newPool.name = "Teleport Node";
			return newPool;
		}
		else if (typeof(T) == typeof(ChargeNode)) {
			ChargeNode newPool = (GameObject.Instantiate(chargeNodePrefab) as GameObject).GetComponent<ChargeNode>();
			newPool.name = "Charge Node";
			return newPool;
		}
		else if (typeof(T) == typeof(Node)) {
			Node newPool = (GameObject.Instantiate(nodePrefab) as GameObject).GetComponent<Node>();
			newPool.name = "Node";
			return newPool;
		}
		else if (typeof(T) == typeof(PositiveCharger)) {
			PositiveCharger newPool = (GameObject.Instantiate(positiveChargerPrefab) as GameObject).GetComponent<PositiveCharger>();
			newPool.name = "Positive Charger";
			return newPool;
		}
		else if (typeof(T) == typeof(NegativeCharger)) {
			NegativeCharger newPool = (GameObject.Instantiate(negativeChargerPrefab) as GameObject).GetComponent<NegativeCharger>();
			newPool.name = "Negative Charger";
			return newPool;
		}
		else if (typeof(T) == typeof(Predator)) {
			Predator newPool = (GameObject.Instantiate(predatorPrefab) as GameObject).GetComponent<Predator>();
			newPool.name = "Predator";
			return newPool;
		}
		else if (typeof(T) == typeof(NodeConnection)) {
			NodeConnection newPool = (GameObject.Instantiate(nodeConnectionPrefab) as GameObject).GetComponent<NodeConnection>();
			newPool.name = "Node Connection";
			return newPool;
		}
		else if (typeof(T) == typeof(Charge)) {
			Charge newPool = (GameObject.Instantiate(chargePrefab) as GameObject).GetComponent<Charge>();
			newPool.name = "Charge";
			return newPool;
		}
		
		return null;
	}
	
	/// <summary>
	/// This initializes all the prefabs that will be used when a new prefab object is needed.
	/// </summary>
	private static void InitializePrefabs() {
		//Mark the object pool as initialized...
		prefabsInitialized = true;
		
		//Load the node prefab...
		if (nodePrefab == null) {
			// The initialized flag is already set before these loads, so a prefab missing from
			// Resources stays null and is never retried.
			nodePrefab = Resources.Load("Node") as GameObject;
		}
		
		//Load the charge node prefab...
		if (chargeNodePrefab == null) {
			chargeNodePrefab = Resources.Load("Charge Node") as GameObject;
		}
		
		//Load the teleport node prefab...
		if (teleportNodePrefab == null) {
			teleportNodePrefab = Resources.Load("Teleport Node") as GameObject;
		}
		
		//Load our clamp node prefab...
		if (clampNodePrefab == null) {
			clampNodePrefab = Resources.Load("Clamp Node") as GameObject;
		}
		
		//Load the polymorph node prefab...
		if (polymorphNodePrefab == null) {
			polymorphNodePrefab = Resources.Load("Polymorph Node") as GameObject;
		}
		
		//Load the positive charger prefab...
		if (positiveChargerPrefab == null) {
			positiveChargerPrefab = Resources.Load("Positive Charger") as GameObject;
		}
		
		//Load the negative charger prefab...
		if (negativeChargerPrefab == null) {
			negativeChargerPrefab = Resources.Load("Negative Charger") as GameObject;
		}
		
		//Load the predator prefab...
		if (predatorPrefab == null) {
			predatorPrefab = Resources.Load("Predator") as GameObject;
		}
		
		//Load the node connection prefab...
		if (nodeConnectionPrefab == null) {
			nodeConnectionPrefab = Resources.Load("Node Connection") as GameObject;
		}
		
		//Load the charge prefab...
		if (chargePrefab == null) {
			chargePrefab = Resources.Load("Charge") as GameObject;
		}
	}
}
