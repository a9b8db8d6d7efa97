/*
 * Holds one point for a Verlet simulation whose velocity is implicit as pos minus posOld, so
 * setting posOld equal to pos stops it. Sticks share these objects and move pos directly.
 */
using UnityEngine;

public class VerletBall
{

	public Vector2 pos, posOld, accel;
	public float bounce, radius;
	float timeStep;
	public float damping = 0.99f;

	public VerletBall() {}

	public VerletBall(Vector2 pos, Vector2 accel, float bounce, float radius, float timeStep)
	{
		this.pos = pos;
		posOld = new Vector2(pos.x, pos.y);
		this.accel = accel;
		this.bounce = bounce;
		this.radius = radius;
		this.timeStep = timeStep;
		pos.x += 5f;
		pos.y += 5f;
	}

	public void verlet()
	{
		Vector2 posTmp = new Vector2 (pos.x, pos.y);

		// Each step draws a new random acceleration, replacing whatever accel held before.
		accel.x = Random.Range (-23.5f, 23.5f);
		accel.y = Random.Range (-23.5f, 23.5f);

		// Example with timeStep 0.1 and accel.x 20: pos.x 10 and posOld.x 9 give 10 + 1 + 0.2 =
		// 11.2.
		pos.x += (pos.x - posOld.x) + (accel.x)  * (timeStep * timeStep);
		pos.y += (pos.y - posOld.y) + (accel.y) * (timeStep * timeStep);
		posOld = posTmp;
	}

	public void render()
	{
		Debug.DrawLine (new Vector3(pos.x, pos.y), new Vector3 (pos.x + (radius * 2), pos.y + (radius * 2)));
		Debug.DrawLine (new Vector3(pos.x, pos.y), new Vector3 (pos.x - (radius * 2), pos.y - (radius * 2)));
		Debug.DrawLine (new Vector3(pos.x, pos.y), new Vector3 (pos.x - (radius * 2), pos.y));
		Debug.DrawLine (new Vector3(pos.x, pos.y), new Vector3 (pos.x + (radius * 2), pos.y));
		Debug.DrawLine (new Vector3(pos.x, pos.y), new Vector3 (pos.x, pos.y + (radius * 2)));
		Debug.DrawLine (new Vector3(pos.x, pos.y), new Vector3 (pos.x, pos.y - (radius * 2)));
	}

}
