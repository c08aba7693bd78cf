/*
 * Does nothing until a winner is set. It then reparents the camera to that winner's transform in
 * transArray, turns and flies toward it, and spins that transform about its vertical axis.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CameraFollow : UnityEngine.MonoBehaviour
{
	public Transform target;

	public float damping;

	public float dist;

	public Transform[] transArray;

	public CameraFollow()
	{
		this.damping = 6;
	}

	public virtual void Start()
	{
		this.target = null;
	}

	public virtual void LateUpdate()
	{
		if (LudoGame.winner != 0)
		{
			// transArray is indexed by winner numbers 1 to 4, so it needs at least five entries.
			this.target = this.transArray[LudoGame.winner];
			this.transform.parent = this.transArray[LudoGame.winner];
		}
		if (LudoGame.winner != 0 && this.target != null)
		{
			Quaternion quaternion = Quaternion.LookRotation(this.target.position - this.transform.position);
			this.transform.rotation = Quaternion.Slerp(this.transform.rotation, quaternion, Time.deltaTime * this.damping);
			if (Vector3.Distance(this.transform.position, this.transArray[LudoGame.winner].position) > this.dist)
			{
				// Moves forward 50 units per second until within dist of the winner's transform.
				this.transform.Translate(0, 0, 50 * Time.deltaTime);
			}
			this.transArray[LudoGame.winner].Rotate(0, 20 * Time.deltaTime, 0);
		}
	}

	public virtual void Main()
	{
	}
}
