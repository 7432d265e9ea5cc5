/*
 * Tracks every NodeConnection in the scene through a static instance and keeps a total of their
 * lengths. After each register or unregister it pushes that total, rounded, to
 * ConnectionDistanceUI. The total is recomputed from the whole list each time rather than adjusted
 * by the changed connection. A cached array is rebuilt only after the list has changed.
 */
using UnityEngine;
using System.Collections.Generic;

public class NodeConnectionManager : MonoBehaviour
{
	public static NodeConnectionManager instance; 


	public static LayerMask nodeConnectionsLayer;
	private List<NodeConnection> nodeConnections = new List<NodeConnection>(); 
	private NodeConnection[] nodeConnectionsArray; 
	private float curNodeConnectionDistance; 
	private bool nodeConnectionsAreDirty = true;
	void Awake(){
		instance = this; 

		nodeConnectionsLayer = Mathf.RoundToInt(Mathf.Pow(2,LayerMask.NameToLayer("Node Connection")));

	}

	public static void RegisterNodeConnection(NodeConnection nodeConnection){
		if(instance != null && !instance.nodeConnections.Contains(nodeConnection)){
			instance.nodeConnectionsAreDirty = true; 

			instance.nodeConnections.Add(nodeConnection);


	
			instance.ComputeConnectionDistance();

			ConnectionDistanceUI.SetDistance(Mathf.RoundToInt(instance.curNodeConnectionDistance));

		}
	}

	public static int GetCurrentConnectionDistance(){
		if(instance != null){
			
			instance.ComputeConnectionDistance();

			return Mathf.RoundToInt(instance.curNodeConnectionDistance);
		}

		return 0; 
	}

	/// <summary>
	/// Sums the distances of non-permanent connections only, so permanent ones never count toward
	/// the displayed or returned distance.
	/// </summary>
	private void ComputeConnectionDistance(){
		curNodeConnectionDistance = 0; 
		foreach(NodeConnection nc in nodeConnections){
        
			if(!nc.GetPermanentConnection()){
				curNodeConnectionDistance += nc.GetDistanceBetweenNodes(); 
			}
		}
	}

	public static void UnregisterNodeConnection(NodeConnection nodeConnection){
		if(instance != null && instance.nodeConnections.Contains(nodeConnection)){
			instance.nodeConnectionsAreDirty = true; 

			instance.nodeConnections.Remove(nodeConnection);


			instance.ComputeConnectionDistance();
			ConnectionDistanceUI.SetDistance(Mathf.RoundToInt(instance.curNodeConnectionDistance));

		}
	}

	

	public static List <NodeConnection> GetAllNodeConnections_List(){
		if(instance != null){
			return instance.nodeConnections; 
		}
		return new List <NodeConnection>(); 
	}

	/// <summary>
	/// Clears the dirty flag after the rebuild, so later calls reuse the same array until a
	/// register or unregister sets the flag again.
	/// </summary>
	public static NodeConnection [] GetAllNodeConnections_Array(){
		if(instance != null){
			if(instance.nodeConnectionsAreDirty){
				instance.nodeConnectionsArray = instance.nodeConnections.ToArray(); 
			}
			instance.nodeConnectionsAreDirty = false;
			return instance.nodeConnectionsArray; 
		}
		return new NodeConnection[0] ; 
	}


	/// <summary>
	/// Shows the current total plus a proposed extra length, for example 12.4 + 3.3 rounds to 16,
	/// and returns the UI's over-connected verdict. The display keeps that simulated value until
	/// the next register or unregister.
	/// </summary>
	public static bool SimulateConnectionDistance(float addedDistance){
		if(instance != null){
			
			ConnectionDistanceUI.SetDistance(Mathf.RoundToInt(instance.curNodeConnectionDistance+addedDistance));

		}
		return ConnectionDistanceUI.IsOverConnected();
	}
}
