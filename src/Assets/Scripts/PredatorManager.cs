/*
 * keeps the registry of Predator objects and answers queries about it through static methods that
 * act on the instance set in the last Awake. Predators join and leave through RegisterPredator and
 * UnregisterPredator, which ignore duplicates and unknown entries and set the dirty flag. Queries
 * return the live list or a copied array, or walk the list for exact type matches, a position or
 * the nearest predator. With no instance, collection queries return a new empty collection and
 * single-object queries return null.
 */
using UnityEngine;
using System.Collections.Generic;

public class PredatorManager : MonoBehaviour
{
	public static PredatorManager instance;

	public static LayerMask predatorLayer;



	private Predator[] predatorsArray;

	private bool predatorsAreDirty = true;



	private List<Predator> predators = new List<Predator>();



	private void Awake()
	{
		instance = this;
		// builds a mask with one bit set from the layer index; for example, layer 9 gives 2^9 =
		// 512.
		predatorLayer = Mathf.RoundToInt(Mathf.Pow(2f, LayerMask.NameToLayer("Predator")));
	}

	public static void RegisterPredator(Predator predator)
	{
		if(instance != null && !instance.predators.Contains(predator))
		{
			instance.predatorsAreDirty = true;
			instance.predators.Add(predator);
		}
	}

	public static void UnregisterPredator(Predator predator)
	{
		if(instance != null && instance.predators.Contains(predator))
		{
			instance.predatorsAreDirty = true;
			instance.predators.Remove(predator);
		}
	}

	public static List<Predator> GetAllPredators_List()
	{
		if(instance != null)
		{
			// this is the live list, not a copy, so callers see later registrations, and their
			// changes alter the registry.
			return instance.predators;
		}

		return new List<Predator>();
	}

	public static Predator[] GetAllPredators_Array()
	{
		if(instance != null)
		{
			if(instance.predatorsAreDirty)
			{
				instance.predatorsArray = instance.predators.ToArray();
			}

			return instance.predatorsArray;
		}

		return new Predator[0];
	}

	public static List<T> GetAllPredatorsOfType<T>() where T : Predator
	{
		if(instance != null)
		{
			List<T> allPredators = new List<T>();

			foreach(Predator predator in instance.predators)
			{
				// exact type comparison, so instances of subclasses of T are left out.
				if(predator.GetType() == typeof(T))
				{
					allPredators.Add((T)predator);
				}
			}

			return allPredators;
		}

		return new List<T>();
	}

	public static Predator GetPredatorAtPosition(Vector2 position)
	{
		if(instance != null)
		{
			foreach(Predator predator in instance.predators)
			{
				// Unity's Vector2 == allows only a tiny tolerance, so a match needs essentially
				// the same point, and the first match in registration order is returned.
				if(predator.GetPosition_Vector2() == position)
				{
					return predator;
				}
			}

			return null;
		}

		return null;
	}

	public static Predator GetClosestPredatorToPosition(Vector2 position)
	{
		if(instance != null)
		{
			float closestDistance = -1f;
			Predator closestPredator = null;

			foreach(Predator predator in instance.predators)
			{
				float distance = Vector2.Distance(position, predator.GetPosition_Vector2());

				// the null check accepts the first predator whatever its distance, and the strict
				// < keeps the earlier one on ties; with distances 5, 3 and 3, the second predator
				// wins.
				if(closestPredator == null || distance < closestDistance)
				{
					closestPredator = predator;
					closestDistance = distance;
				}
			}

			return closestPredator;
		}

		return null;
	}

	public static T GetClosestPredatorOfTypeToPosition<T>(Vector2 position) where T : Predator
	{
		if(instance != null)
		{
			float closestDistance = -1f;
			T closestPredator = (T)null;

			foreach(Predator predator in instance.predators)
			{
				if(predator.GetType() != typeof(T))
				{
					continue;
				}

				float distance = Vector2.Distance(position, predator.GetPosition_Vector2());

				if(closestPredator == null || distance < closestDistance)
				{
					closestPredator = (T)predator;
					closestDistance = distance;
				}
			}

			return closestPredator;
		}

		return (T)null;
	}

	public static void StopAllPredators()
	{
		if(instance != null)
		{
			foreach(Predator predator in instance.predators)
			{
				predator.StopMovement();
			}
		}
	}
}
