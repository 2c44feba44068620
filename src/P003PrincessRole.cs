/*
 * Initializes the princess role, then sets up bones, dresses, hair, dress-up and makeup in that
 * order.
 */
using UnityEngine;

public class P003PrincessRole : TORVILOR.PrincessRole
{

	protected override void SuperAwake ()
	{
		Initialize ();
		InitBones();
		InitDresses();
		InitHair();
		InitDressUp();
		InitMakeUp();
	}	
}
