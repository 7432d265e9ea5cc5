/*
 * Pooled pickup that sits at height 5 on the board's XZ plane and spins 90 degrees per second in
 * FixedUpdate. It links to one Charger at a time. While it is linked its collider is off, and
 * unlinking or decommissioning turns the collider back on. DecommissionObject detaches it from its
 * charger, resets its layer, collider size, scale and parent, parks it off the board and hands it
 * back to ObjectPools. The editor commission path moves it to the "Editor" layer and enlarges its
 * box collider.
 */
using UnityEngine;

public class Charge : MonoBehaviour, PoolObject
{
	private Charger onCharger;
	private BoxCollider boxCollider;
	public int POSITIONING_ID;
	
	public void Awake()
	{
		// Cached as BoxCollider so the editor path can resize it; the explicit cast throws if the
		// attached collider is of another type.
		boxCollider = (BoxCollider) collider;
	}
	
	public void InitializeCharge( Vector2 position )
	{	
		transform.position = new Vector3( position.x, 5, position.y );
	}
	
	public void RegisterCharger( Charger charger )
	{
		// The previous charger is told to drop this charge before the new one is stored.
		if (onCharger != null)
			onCharger.RemoveCharge( this );
		
		onCharger = charger;
		
		collider.enabled = false;
	}
	
	public void UnregisterCharger( Charger charger )
	{
		// Only the charger currently held can release the charge; a call from any other charger is
		// ignored.
		if (onCharger == charger)
		{
			onCharger = null;
			
			collider.enabled = true;
		}
	}
	
	public void SetPosition( Vector2 newPosition )
	{
		SetPosition( new Vector3( newPosition.x, 5, newPosition.y ) );
	}
	
	public void SetPosition( Vector3 newPosition )
	{	
		transform.position = newPosition;	
	}
	
	void FixedUpdate()
	{
		transform.Rotate( 0, Time.fixedDeltaTime * 90, 0 );
	}
	
	public Vector2 GetPosition_Vector2()
	{
		return new Vector2( transform.position.x, transform.position.z );
	}
	
	public Vector3 GetPosition_Vector3( int depth = 5 )
	{
		return new Vector3( transform.position.x, depth, transform.position.z );
	}
	
	public virtual void HighlightObject_Editor()
	{
		transform.localScale = Vector3.one * 4;
	}

	public virtual void DehighlightObject_Editor()
	{
		transform.localScale = Vector3.one * 2;
	}

	public void CommissionObject()
	{
		enabled = true;
		gameObject.SetActive(true);
		
		transform.eulerAngles = Vector3.zero;
	}

	public void CommissionObject_Editor()
	{
		enabled = true;
		gameObject.SetActive(true);
		
		gameObject.layer = LayerMask.NameToLayer( "Editor" );
		
		boxCollider.size = new Vector3( 3, 1, 3 );
	}

	public void DecommissionObject()
	{
		enabled = false;
		gameObject.SetActive(false);
		
		transform.position = new Vector3( -50f, -50f, -50f );
		
		gameObject.layer = LayerMask.NameToLayer( "Charge" );
		
		boxCollider.size = Vector3.one;
		
		// The charge is removed from its charger before the reference is cleared, so the charger
		// does not keep a pooled charge.
		if (onCharger != null)
			onCharger.RemoveCharge( this );
		
		collider.enabled = true;
		onCharger = null;
		
		transform.parent = null;
		
		transform.localScale = Vector3.one * 2;
		
		ObjectPools.ReturnPoolObject( this );
	}
	
	public void DestroySelf()
	{
		Destroy(gameObject);
	}
}
