/*
 * Carries the seats of players 1 to 4 and who throws first, as Build fills them.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class setup : UnityEngine.MonoBehaviour
{
	public int p1set;

	public int p2set;

	public int p3set;

	public int p4set;

	public int gTurn;

	public setup()
	{
	}

	public virtual void Main()
	{
	}
}
