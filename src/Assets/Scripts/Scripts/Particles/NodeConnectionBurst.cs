/*
 * plays a burst along a node connection: Initialize plays the burst sound, matches the
 * connection's length, turn and position, and emits particles in proportion to the distance
 * between the nodes. After two seconds it hands itself back to ParticleEffectsPool.
 */
using UnityEngine;
using System.Collections;

public class NodeConnectionBurst : MonoBehaviour
{
	public void Initialize(NodeConnection connection)
	{
		SoundManager.PlayDumbSound(SoundManager.nodeConnectionBurstClip);

		transform.localScale = new Vector3(connection.transform.localScale.z, 1f, 1f);
		transform.eulerAngles = new Vector3(0f, 90f + connection.transform.eulerAngles.y, 0f);
		transform.position = connection.transform.position;

		// two particles per unit of distance, rounded; a distance of 7.3 emits 15.
		particleSystem.Emit(Mathf.RoundToInt(connection.GetDistanceBetweenNodes() * 2f));

		StartCoroutine(DelayedReturnToPool(2f));
	}

	private IEnumerator DelayedReturnToPool(float delay)
	{
		yield return new WaitForSeconds(delay);

		ParticleEffectsPool.ReturnNodeConnectionBurst(this);
	}
}
