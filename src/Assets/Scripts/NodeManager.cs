/*
 * Holds the scene's Node registry behind a static instance and decides when the level is won.
 * Registration keeps the list free of duplicates and marks a cached array for rebuilding. Lookups
 * scan the list for exact-type matches, for a node at a given position, or for the nearest node.
 * CheckForVictory reads the ChargeNode entries and calls GameTracker.WinLevel once all of them are
 * filled.
 */
using UnityEngine;
using System.Collections.Generic;

public class NodeManager : MonoBehaviour
{
	public static NodeManager instance; 

	public static LayerMask nodeLayer; 



	private List<Node> nodes = new List<Node>(); 
	private Node[] nodesArray; 
	private bool nodesAreDirty = true;

	void Awake(){
		instance = this; 

		nodeLayer = Mathf.RoundToInt(Mathf.Pow(2,LayerMask.NameToLayer("Node")));


	}

	/// <summary>
	/// Returns at the first ChargeNode that is not filled. If the registry holds no ChargeNode at
	/// all, the level is won straight away. Subclasses of ChargeNode are not checked, because the
	/// runtime type must match exactly.
	/// </summary>
	public static void CheckForVictory(){
		if(instance != null){
			foreach(Node n in instance.nodes){
	
				if(n.GetType() == typeof(ChargeNode)){
					if(!((ChargeNode)n).IsChargeFilled()){
						return; 
					}
				}
			}
			
			GameTracker.WinLevel(); 
		}
	}

	public static void RegisterNode(Node node){
		if(instance != null && !instance.nodes.Contains(node)){
			instance.nodesAreDirty = true;
			instance.nodes.Add(node);
		}
	}
	public static void UnregisterNode(Node node){
		if(instance != null && instance.nodes.Contains(node)){
			instance.nodesAreDirty = true; 
			instance.nodes.Remove(node);

		}
	}
	

	public static List <Node> GetAllNodes_List(){
		if(instance != null){
			return instance.nodes; 
		}
		return new List <Node>(); 
	}
	/// <summary>
	/// Builds a new list holding the same Node references, so the registry can change while a
	/// caller iterates over the copy.
	/// </summary>
	public static List <Node> GetAllNodes_ClonedList(){
		if(instance != null){
			List <Node> nodesCloned = new List<Node>(); 
			foreach(Node n in instance.nodes){
				nodesCloned.Add(n); 
			}
			return nodesCloned; 
		}
		return new List <Node>(); 
		
	}

	public static Node[] GetAllNodes_Array(){
		if(instance != null){
			if(instance.nodesAreDirty){
				instance.nodesArray = instance.nodes.ToArray(); 
			}
			return instance.nodesArray; 
		}
		return new Node[0] ; 
	}
	public static List <T> GetAllNodesOfType <T	> () where T :Node{

		if(instance != null){
			List <T> nodes = new List <T>(); 
			foreach(Node c in instance.nodes){
				if(c.GetType() == typeof(T)){
					nodes.Add((T)c); 
				}
			}
			return nodes; 
		}
		return new List <T>(); 
	}

	/// <summary>
	/// Returns the first registered node whose position equals the argument, or null if none
	/// matches.
	/// </summary>
	public static Node GetNodeAtPosition(Vector2 position){
		if(instance != null ){
			foreach(Node n in instance.nodes){
			
				if(n.GetPosition_Vector2() == position)
				{
					return n; 
				}
			}
			return null; 
		}
		return null; 
	}

	public static Node GetClosestNodeToPosition(Vector2 position){
		if(instance != null ){
			float shortestDistance = -1; 
	
			Node closestNode = null; 
			foreach(Node n in instance.nodes){
				
				float d = Vector2.Distance(position,n.GetPosition_Vector2()); 
				if(closestNode == null || d < shortestDistance)
				{
					closestNode = n; 
					shortestDistance = d; 
				}
			}
			return closestNode; 
		}
		return null; 
	}

	/// <summary>
	/// Considers only nodes whose runtime type is exactly T. The first match sets the best
	/// distance, and a strictly smaller distance replaces it.
	/// </summary>
	public static T GetClosestNodeOfTypeToPosition <T> (Vector2 position) where T :Node{
		if(instance != null ){
			float shortestDistance = -1; 
			T closestCharger =  null; 
			foreach(Node n in instance.nodes){
				if(n.GetType() != typeof(T)){continue;}
				
				float d = Vector2.Distance(position,n.GetPosition_Vector2()); 
				if(closestCharger == null || d < shortestDistance)
				{
					closestCharger = (T)n; 
					shortestDistance = d; 
				}
			}
			return closestCharger; 
		}
		return null; 
	}
}
