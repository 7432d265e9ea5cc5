using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public static class AtlasMapper {
	public const string fileName = "TPOut";
	private static Dictionary<string, Rect> textures;
	private static bool initialized = false;

	/// <summary>
	/// Builds every rect on the first lookup. initialized is set last, so a failed parse is retried
	/// on the next call.
	/// </summary>
	private static void Initialize() {
		textures = new Dictionary<string, Rect>();

		// load up the json file
		var jsonAsset = Resources.Load(fileName, typeof(TextAsset)) as TextAsset;

		// convert the json to a hashtable
		Hashtable atlasData = MiniJsonExtensions.hashtableFromJson(jsonAsset.text);

		IDictionary frames = (IDictionary)atlasData["frames"];
		IDictionary sizeInfo = (IDictionary)((IDictionary)atlasData["meta"])["size"];
		float atlasWidth = float.Parse(sizeInfo["w"].ToString());
		float atlasHeight = float.Parse(sizeInfo["h"].ToString());

		foreach (DictionaryEntry entry in frames) {
			// This puts the origin at bottom left so it works with Unity directly
			IDictionary randomItem = (IDictionary)((IDictionary)entry.Value)["frame"];
			float xPos = float.Parse(randomItem["x"].ToString());
			float yPos = float.Parse(randomItem["y"].ToString());
			float width = float.Parse(randomItem["w"].ToString());
			float height = float.Parse(randomItem["h"].ToString());
			// Flips y to a bottom-left origin in 0–1 units. In a 1024-high atlas, a frame at y 0
			// with h 64 gets rect.y (1024 − 64) / 1024 = 0.9375.
			var rect = new Rect(xPos / atlasWidth, (atlasHeight - (yPos + height)) / atlasHeight, width / atlasWidth, height / atlasHeight);
			// A duplicate frame name throws here.
			textures.Add(entry.Key.ToString(), rect);
		}

		// it's in the cache now, so let's save some memory and anyway we're not going to use it again (only one atlas right now)
		Resources.UnloadUnusedAssets();

		initialized = true;
	}

	public static Rect GetTextureInfo(string textureName) {
		if (!initialized) {
			// time to load the data
			AtlasMapper.Initialize();
		}
		// An unknown name throws instead of returning a default rect.
		return AtlasMapper.textures[ textureName ];
	}
}
