/*
 * Keeps two shared balls at the distance they had when the stick was built, holds both inside a
 * 128 by 128 box, and bounces them off the upper y bound.
 */
using UnityEngine;

public class VerletStick
{

	VerletBall b1, b2;
	Vector2 vecOrig;
	float len;
	VerletBall[] balls = new VerletBall[2];
	//render simulation space
	int width = 128;
	int height = 128;
	
	public VerletStick() {}
	
	public VerletStick(VerletBall b1, VerletBall b2)
	{
		balls[0] = this.b1 = b1;
		balls[1] = this.b2 = b2;
		
		vecOrig = new Vector2(b2.pos.x - b1.pos.x, b2.pos.y - b1.pos.y);
		len = Vector2.Distance(new Vector2(b1.pos.x, b1.pos.y), new Vector2(b2.pos.x, b2.pos.y));
	}
	
	public void render()
	{
		Debug.DrawLine (new Vector3(b1.pos.x, b1.pos.y), new Vector3 (b2.pos.x, b2.pos.y), Color.green);
	}

	public void constrainLen()
	{
		// Each of the ten relaxation passes moves both ends by half of 97% of the error. Example:
		// rest length 10 and current length 12 give a difference of 2/12; each end moves 0.97,
		// leaving a length of 10.06.
		for(int i=0;i<10;i++) {
			float tear = 0.97f;
			Vector2 vec = new Vector2(b2.pos.x - b1.pos.x,b2.pos.y - b1.pos.y);
			float delta = vec.magnitude;
			// Coincident balls give no direction to push along, so that pass leaves them as they are.
			float difference = delta > 0 ? (delta-len)/delta : 0;
			
			b1.pos.x += vec.x * (0.5f * tear * difference);
			b1.pos.y += vec.y * (0.5f * tear * difference);
			
			b2.pos.x -= vec.x *(0.5f * tear * difference);
			b2.pos.y -= vec.y * (0.5f * tear * difference);
			
			for (int k = 0; k < balls.Length; k++)
			{
				//Check for collision in x-dimension
				if (balls[k].pos.x > width - balls[k].radius) {
					balls[k].pos.x = width - balls[k].radius;
				} else if (balls[k].pos.x < balls[k].radius) {
					balls[k].pos.x = balls[k].radius;
				}
				
				//Check for collision in y-dimension (force specified)
				if (balls[k].pos.y > height - balls[k].radius) {
					balls[k].pos.y = height - balls[k].radius;
					// Matching posOld to pos clears vertical velocity; subtracting bounce then
					// gives the next verlet step a speed of bounce toward smaller y, and bounce
					// shrinks by damping on each hit (4 becomes 3.96).
					balls[k].posOld.y = balls[k].pos.y;
					balls[k].pos.y -= (balls[k].bounce);
					balls[k].bounce *= balls[k].damping;
				} else if (balls[k].pos.y < balls[k].radius) {
					balls[k].pos.y = balls[k].radius;
				}
			}
		}
	}
}
