/*
 * Each frame eases the pivot's yaw toward angles[turn], keeping pitch at 350 and roll at 0. angles
 * needs entries for turns 1 to 4.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class campivot : UnityEngine.MonoBehaviour
{
	public int[] angles;

	public campivot()
	{
	}

	public virtual void Update()
	{
		float y = this.transform.localEulerAngles.y;
		this.transform.localEulerAngles = Vector3.Lerp(new Vector3(350, y, 0), new Vector3(350, this.angles[LudoGame.turn], 0), Time.deltaTime * 2f);
	}

	public virtual void Main()
	{
	}
}
