/*
 * recycles floating text objects: GetFloatingText reuses a parked object or clones the prefab that
 * Awake loads, then activates, resets and sets its text; ReturnFloatingText deactivates the object
 * and parks it, or destroys it when no instance is registered. Every call goes through the static
 * instance, which is whichever pool ran Awake last.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloatingTextPool : MonoBehaviour
{
	public static FloatingTextPool instance;



	public static GameObject floatingTextPrefab;



	private List<FloatingTextAnimator> floatingTextPool = new List<FloatingTextAnimator>();



	private void Awake()
	{
		instance = this;

		if(floatingTextPrefab == null)
		{
			floatingTextPrefab = Resources.Load("Floating Text") as GameObject;
		}
	}

	public FloatingTextAnimator GetFloatingText(string text = "")
	{
		if(instance != null)
		{
			FloatingTextAnimator floatingText = null;

			if(instance.floatingTextPool.Count == 0)
			{
				floatingText = (Instantiate(floatingTextPrefab) as GameObject).GetComponent<FloatingTextAnimator>();
				floatingText.name = "Floating Text";
			}
			else
			{
				// takes from the front of the list, so parked objects come back out in the order
				// they were returned.
				floatingText = instance.floatingTextPool[0];
				instance.floatingTextPool.RemoveAt(0);
			}

			floatingText.gameObject.SetActive(true);

			floatingText.Reset();
			floatingText.SetText(text);

			return floatingText;
		}

		return null;
	}

	public void ReturnFloatingText(FloatingTextAnimator floatingText)
	{
		if(instance != null)
		{
			floatingText.gameObject.SetActive(false);
			instance.floatingTextPool.Add(floatingText);
		}
		else
		{
			Destroy(floatingText.gameObject);
		}
	}
}
