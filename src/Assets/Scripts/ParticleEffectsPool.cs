using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class is responsible for keeping track of all the particle effects (burst, bump, ping) that occur during
/// the game, to reduce overhead by not having to instantiating/destroying them.
/// </summary>
public class ParticleEffectsPool : MonoBehaviour {
	
	/// <summary>
	/// Singleton...
	/// </summary>
	public static ParticleEffectsPool instance = null;

	/// <summary>
	/// Pooled effects are kept inactive. Both ChargersBump overloads share a single list.
	/// </summary>
	private List<NodeConnectionBurst> nodeConnectionBurstPool = new List<NodeConnectionBurst>();
	private List<ChargersBump> chargersBumpPool = new List<ChargersBump>();
	private List<TeleportNodePing> teleportNodePingPool = new List<TeleportNodePing>();
	
	//Make the prefabs for our particle effects static...
	private static GameObject nodeConnectionBurstPrefab;
	private static GameObject chargersBumpPrefab;
	private static GameObject teleportNodePingPrefab;
	
	//Bool to check if we've already intialized our prefabs...
	private static bool prefabsInitialized;

	// Use this for initialization
	void Awake () {
		instance = this;
	}
	
	/// <summary>
	/// This goes through the pool (or instatiates a new particle effect) and returns it to the calling object.........
	/// </summary>
	public static NodeConnectionBurst GetNodeConnectionBurst(NodeConnection nodeConnection) {
		if (instance != null) {
			// Prefabs are loaded only once a singleton exists to pool the results.
			if (!prefabsInitialized) {
				InitializePrefabs ();
			}
			
			NodeConnectionBurst burst = null;
			if (instance.nodeConnectionBurstPool.Count == 0) {
				// Setting the name replaces the "(Clone)" suffix Instantiate adds.
				burst = (GameObject.Instantiate(nodeConnectionBurstPrefab) as GameObject).GetComponent<NodeConnectionBurst>();
				burst.name = "Node Connection Burst";
			}
			else {
				// Reuses the oldest returned burst first.
				burst = instance.nodeConnectionBurstPool[0];
				instance.nodeConnectionBurstPool.RemoveAt(0);
			}
			
			// Reactivated before Initialize because returning deactivates it. Initialize therefore
			// always runs on an active object, whether fresh or reused.
			burst.gameObject.SetActive(true);
			burst.Initialize(nodeConnection);
			return burst;
		}
		else {
			return null;
		}
	}
	
	/// <summary>
	/// This goes through the pool (or instatiates a new particle effect) and returns it to the calling object.........
	/// </summary>
	public static ChargersBump GetChargersBump(Charger charger1, Charger charger2) {
		if (instance != null) {
			if (!prefabsInitialized) {
				InitializePrefabs ();
			}
			
			ChargersBump bump = null;
			if (instance.chargersBumpPool.Count == 0) {
				bump = (GameObject.Instantiate(chargersBumpPrefab) as GameObject).GetComponent<ChargersBump>();
				bump.name = "Chargers Bump";
			}
			else {
				bump = instance.chargersBumpPool[0];
				instance.chargersBumpPool.RemoveAt(0);
			}
			
			bump.gameObject.SetActive(true);
			bump.Initialize(charger1, charger2);
			return bump;
		}
		else {
			return null;
		}
	}
	
	/// <summary>
	/// This goes through the pool (or instatiates a new particle effect) and returns it to the calling object.........
	/// </summary>
	public static ChargersBump GetChargersBump(Predator charger1, Predator charger2) {
		// Predator collisions draw from the same bump pool as charger collisions.
		if (instance != null) {
			if (!prefabsInitialized) {
				InitializePrefabs ();
			}
			
			ChargersBump bump = null;
			if (instance.chargersBumpPool.Count == 0) {
				bump = (GameObject.Instantiate(chargersBumpPrefab) as GameObject).GetComponent<ChargersBump>();
				bump.name = "Chargers Bump";
			}
			else {
				bump = instance.chargersBumpPool[0];
				instance.chargersBumpPool.RemoveAt(0);
			}
			
			bump.gameObject.SetActive(true);
			bump.Initialize(charger1, charger2);
			return bump;
		}
		else {
			return null;
		}
	}
	
	/// <summary>
	/// This goes through the pool (or instatiates a new particle effect) and returns it to the calling object.........
	/// </summary>
	public static TeleportNodePing GetTeleportNodePing(TeleportNode teleportNode) {
		// No ping is handed out while TeleportNodePing.numInUse is 4 or more, or when there is no
		// singleton. Callers must accept null in both cases.
		if (instance != null && TeleportNodePing.numInUse < 4) {
			if (!prefabsInitialized) {
				InitializePrefabs ();
			}
			
			TeleportNodePing ping = null;
			if (instance.teleportNodePingPool.Count == 0) {
				ping = (GameObject.Instantiate(teleportNodePingPrefab) as GameObject).GetComponent<TeleportNodePing>();
				ping.name = "Teleport Node Ping";
			}
			else {
				ping = instance.teleportNodePingPool[0];
				instance.teleportNodePingPool.RemoveAt(0);
			}
			
			ping.gameObject.SetActive(true);
			ping.Initialize(teleportNode);
			return ping;
		}
		else {
			return null;
		}
	}
	
	/// <summary>
	/// This adds the given node connection burst to the pool, making it able to be used later...
	/// </summary>
	public static void ReturnNodeConnectionBurst(NodeConnectionBurst nodeConnectionBurst) {
		if (instance != null) {
			// Deactivated so it stays hidden while waiting in the pool.
			nodeConnectionBurst.gameObject.SetActive(false);
			instance.nodeConnectionBurstPool.Add(nodeConnectionBurst);
		}
		else {
			// Without a pool the effect is destroyed rather than kept.
			Destroy(nodeConnectionBurst.gameObject);
		}
	}
	
	/// <summary>
	/// This adds the given  bump back to the pool, making it able to be used later...
	/// </summary>
	public static void ReturnChargersBump(ChargersBump chargersBump) {
		if (instance != null) {
			chargersBump.gameObject.SetActive(false);
			instance.chargersBumpPool.Add(chargersBump);
		}
		else {
			Destroy(chargersBump.gameObject);
		}
	}
	
	/// <summary>
	/// This adds the given ping back to the pool, making it able to be used later...
	/// </summary>
	public static void ReturnTeleportNodePing(TeleportNodePing teleportNodePing) {
		if (instance != null) {
			teleportNodePing.gameObject.SetActive(false);
			instance.teleportNodePingPool.Add(teleportNodePing);
		}
		else {
			Destroy(teleportNodePing.gameObject);
		}
	}
	
	/// <summary>
	/// This initializes all of our prefabs...
	/// </summary>
	private static void InitializePrefabs() {
		// Set first, so a prefab that fails to load is not retried on later calls.
		prefabsInitialized = true;
		
		//Load node connection prefab...
		if (nodeConnectionBurstPrefab == null) {
			nodeConnectionBurstPrefab = Resources.Load("Node Connection Burst") as GameObject;
		}
		
		//Load Chargers Bump prefab...
		if (chargersBumpPrefab == null) {
			chargersBumpPrefab = Resources.Load("Chargers Bump") as GameObject;
		}
		
		//Load Teleport Node Ping prefab...
		if (teleportNodePingPrefab == null) {
			teleportNodePingPrefab = Resources.Load("Teleport Node Ping") as GameObject;
		}
	}
}
