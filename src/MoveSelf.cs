/*
 * After the delay, moves the object along its local up axis, upward or downward per direction, at
 * a speed that grows each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveSelf: DelayBehavior
{
	[Serializable]
	public enum MoveDirection
	{
		up = 1,
		down = 2
	}
		
	public float moveSpeed;
	public float addSpeed;
	public MoveSelf.MoveDirection direction;
	
	public MoveSelf()
	{
		this.moveSpeed = 10;
		this.addSpeed = 1;
		this.direction = MoveSelf.MoveDirection.up;
	}

	public override void UpdateEffect()
	{
		MoveSelf.MoveDirection dire = this.direction;
		if(dire == MoveSelf.MoveDirection.up) {
			this.transform.Translate(Vector3.up * Time.deltaTime * this.moveSpeed);
			// Speed rises by addSpeed per second in both directions; with the defaults 10 and 1 it
			// reaches 12 after two active seconds.
			this.moveSpeed += (this.addSpeed * Time.deltaTime);
		}
		else if(dire == MoveSelf.MoveDirection.down) {
			this.transform.Translate(Vector3.up * -Time.deltaTime * this.moveSpeed);
			this.moveSpeed += (this.addSpeed * Time.deltaTime);
		}
	}
}
