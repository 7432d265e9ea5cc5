using UnityEngine;

//Math helpers shared by the nodes and connections
public static class Global {

	//The clockwise angle in degrees [0, 360) from one direction to another (up = 0, right = 90),
	//or valueIfSame when both point the same way
	public static float Angle(Vector2 from, Vector2 to, float valueIfSame) {
		float cross = from.x * to.y - from.y * to.x;
		float dot = from.x * to.x + from.y * to.y;
		float angle = -Mathf.Atan2(cross, dot) * Mathf.Rad2Deg;
		if(angle < 0f)
			angle += 360f;
		if(angle < 0.001f || angle > 359.999f)
			return valueIfSame;
		return angle;
	}

	//The point of the segment lineStart-lineEnd closest to point
	public static Vector3 ProjectPointOnLineSegment(Vector3 lineStart, Vector3 lineEnd, Vector3 point) {
		Vector3 line = lineEnd - lineStart;
		float lengthSquared = line.sqrMagnitude;
		if(lengthSquared == 0f)
			return lineStart;
		Vector3 toPoint = point - lineStart;
		float t = Mathf.Clamp((toPoint.x * line.x + toPoint.y * line.y + toPoint.z * line.z) / lengthSquared, 0f, 1f);
		return lineStart + line * t;
	}
}
