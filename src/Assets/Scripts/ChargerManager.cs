/*
 * Keeps a scene-wide registry of Charger objects behind a static instance set in Awake, so other
 * code registers, unregisters and queries chargers through static methods. Each query scans the
 * list in order: by exact type, by matching position, or for the nearest charger. Every query
 * falls back to an empty result or null while no instance exists. An array copy of the list is
 * rebuilt from it whenever registration changes have set the dirty flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChargerManager : MonoBehaviour
{
	public static ChargerManager instance; 

	public static LayerMask chargerLayer;

	private List<Charger> chargers = new List<Charger>(); 
	private Charger[] chargersArray; 
	private bool chargersAreDirty = true;

	void Awake(){
		instance = this; 

		// Turns the layer index into a single-bit mask, for example layer 8 becomes 2^8 = 256.
		chargerLayer = Mathf.RoundToInt(Mathf.Pow(2,LayerMask.NameToLayer("Charger")));
	}

	public static void RegisterCharger(Charger charger){
		if(instance != null && !instance.chargers.Contains(charger)){
			instance.chargersAreDirty = true; 

			instance.chargers.Add(charger);
		
		}
	}
	public static void UnregisterCharger(Charger charger){
		if(instance != null && instance.chargers.Contains(charger)){
			instance.chargersAreDirty = true; 
			instance.chargers.Remove(charger);

		}
	}
	

	/// <summary>
	/// Returns the registry's own list, not a copy, so a caller that adds or removes items changes
	/// the registry itself.
	/// </summary>
	public static List <Charger> GetAllChargers_List(){
		if(instance != null){
			return instance.chargers; 
		}
		return new List <Charger>(); 
	}

	public static Charger[] GetAllChargers_Array(){
		if(instance != null){
			if(instance.chargersAreDirty){
				instance.chargersArray = instance.chargers.ToArray(); 
			}
			return instance.chargersArray; 
		}
		return new Charger[0] ; 
	}
	public static List <T> GetAllChargersOfType <T	> () where T :Charger{

		if(instance != null){
			List <T> chargers = new List <T>(); 
			foreach(Charger c in instance.chargers){
				// The type must match exactly, so instances of subclasses of T are left out.
				if(c.GetType() == typeof(T)){
					chargers.Add((T)c); 
				}
			}
			return chargers; 
		}
		return new List <T>(); 
	}

	public static Charger GetChargerAtPosition(Vector2 position){
		if(instance != null ){
			foreach(Charger c in instance.chargers){
				if(c.GetPosition_Vector2() == position)
				{
					return c; 
				}
			}
			return null; 
		}
		return null; 
	}

	
	public static Charger GetClosestChargerToPosition(Vector2 position){

		if(instance != null ){
			// The -1 is only a starting value: the null check makes the first charger the initial
			// best, and a later charger replaces it only when strictly closer, so ties keep the
			// earlier one. With no chargers the result is null.
			float shortestDistance = -1; 
			Charger closestCharger = null; 
			foreach(Charger c in instance.chargers){
				float d = Vector2.Distance(position,c.GetPosition_Vector2()); 
				if(closestCharger == null || d < shortestDistance)
				{
					closestCharger = c; 
					shortestDistance = d; 
				}
			}
			return closestCharger; 
		}
		return null; 
	}
	public static T GetClosestChargerOfTypeToPosition <T> (Vector2 position) where T :Charger{
		if(instance != null ){
			float shortestDistance = -1; 
			T closestCharger =  null; 
			foreach(Charger c in instance.chargers){
				if(c.GetType() != typeof(T)){continue;}
				float d = Vector2.Distance(position,c.GetPosition_Vector2()); 
				if(closestCharger == null || d < shortestDistance)
				{
					closestCharger = (T)c; 
					shortestDistance = d; 
				}
			}
			return closestCharger; 
		}
		return null; 
	}
	/// <summary>
	/// Calls StopMovement on every registered charger in registration order.
	/// </summary>
	public static void StopAllChargers(){
		if(instance != null){
			foreach(Charger c in instance.chargers){
				c.StopMovement(); 
			}
		}
	}
}
