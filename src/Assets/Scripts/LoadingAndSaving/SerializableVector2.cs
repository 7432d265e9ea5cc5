using UnityEngine;

//A Vector2 that XmlSerializer can read and write
public class SerializableVector2 {
	public float x;
	public float y;

	public SerializableVector2() {}
	public SerializableVector2(Vector2 vector) {
		x = vector.x;
		y = vector.y;
	}
	public SerializableVector2(float x, float y) {
		this.x = x;
		this.y = y;
	}

	public Vector2 ToVector2() {
		return new Vector2(x, y);
	}
}
