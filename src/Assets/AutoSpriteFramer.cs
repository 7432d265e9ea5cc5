using UnityEngine;
using Easing;

public class AutoSpriteFramer : MonoBehaviour {
	public bool oneShot;
	public SpriteFrame[] spriteFrames = new SpriteFrame[0];

	private float frameTime;
	private int curFrame;
	private MeshFilter meshFilter;

	[System.Serializable]
	public class SpriteFrame {
		public float duration;
		public string textureName;
		private Rect rect;

		// called from start
		public void GatherTextureInfo() {
			// gather up the texture rect
			rect = AtlasMapper.GetTextureInfo(textureName);
		}

		public void SetFrame(Mesh mesh) {
			var uvs = new Vector2[4];

			// start at the bottom, because I did too
			uvs[0] = new Vector2(rect.x, rect.y + rect.height);
			uvs[1] = new Vector2(rect.x + rect.width, rect.y + rect.height);
			uvs[2] = new Vector2(rect.x, rect.y);
			uvs[3] = new Vector2(rect.x + rect.width, rect.y);

			mesh.uv = uvs;
		}
	}

	private void Awake() {
		// Needs at least one frame, since frame 0 is shown at the end of Awake and every frame's
		// rect must be gathered before SetFrame uses it.
		meshFilter = GetComponent<MeshFilter>();

		// init our framerects (for geeks)
		for (int i = 0; i < spriteFrames.Length; ++i) {
			spriteFrames[i].GatherTextureInfo();
		}

		// start up cur frame
		spriteFrames[curFrame].SetFrame(meshFilter.mesh);
	}

	// Update is called once per frame
	void Update () {
		frameTime += Time.deltaTime;
		// At most one frame advances per Update and leftover time carries over. With duration 0.1
		// and frameTime 0.15, the frame advances and 0.05 remains.
		if (spriteFrames[curFrame].duration <= frameTime) {
			// it's time for the next frame
			frameTime -= spriteFrames[curFrame].duration;
			++curFrame;

			// animation overflow
			if (curFrame >= spriteFrames.Length) {
				if (oneShot) {
					Destroy(gameObject);
				}
				// Destroy takes effect after this frame, so the index is still reset to keep the
				// SetFrame below in range.
				curFrame = 0;
			}

			// set the frame
			spriteFrames[curFrame].SetFrame(meshFilter.mesh);
		}
	}

	public string GetCurrentFrameSpriteName() {
		return spriteFrames[curFrame].textureName;
	}

	public void SetFrame(int index) {
		// Indices at or past the end of the array are ignored.
		if (spriteFrames.Length > index) {
			// restart wipes the frameTime
			frameTime = 0f;
			curFrame = index;

			spriteFrames[curFrame].SetFrame(meshFilter.mesh);
		}
	}
}
