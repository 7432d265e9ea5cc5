using UnityEngine;

public class UVTextureMapper : MonoBehaviour {
	public string textureName;
	public bool stickAround;

	private Vector2[] baseUVs;

	/// <summary>
	/// Applies the texture once. In play mode the component then removes itself unless stickAround
	/// is set, and the UVs it wrote stay on the mesh.
	/// </summary>
	void Awake() {
		SetTexture(textureName);

		// if running in editor, let us reconfigure the texture
		if (Application.isPlaying && !stickAround) {
			Destroy(this);
		}
	}

	// doesn't change the shared material, so no atlassed actors
	public void SetTexture(string textureName) {
		// save for later
		this.textureName = textureName;

		// gather uv rect
		var textureInfo = AtlasMapper.GetTextureInfo(textureName);

		var meshFilter = GetComponent<MeshFilter>();
		var uvs = new Vector2[meshFilter.mesh.vertexCount];

		// Cached on the first call so that later calls still match the original 0/1 corners, not
		// atlas coordinates written earlier.
		if (baseUVs == null) {
			// gather the original uv coordinates
			baseUVs = meshFilter.mesh.uv;
		}

		// go though all the vertices, find top, bottom, extremes and give em coords
		for (int i = 0; i < meshFilter.mesh.vertexCount; ++i) {
			// A base UV within 0.1 of a corner maps to that corner of the atlas rect. Any other
			// vertex is left at (0, 0).
			if (Vector2.Distance(baseUVs[i], new Vector2(0, 1)) < .1f)
				uvs[i] = new Vector2(textureInfo.x, textureInfo.y + textureInfo.height);
			else if (Vector2.Distance(baseUVs[i], new Vector2(1, 1)) < .1f)
				uvs[i] = new Vector2(textureInfo.x + textureInfo.width, textureInfo.y + textureInfo.height);
			else if (Vector2.Distance(baseUVs[i], new Vector2(1, 0)) < .1f)
				uvs[i] = new Vector2(textureInfo.x + textureInfo.width, textureInfo.y);
			else if (Vector2.Distance(baseUVs[i], new Vector2(0, 0)) < .1f)
				uvs[i] = new Vector2(textureInfo.x, textureInfo.y);
		}

		meshFilter.mesh.uv = uvs;
	}
}
