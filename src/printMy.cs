/*
 * Logs a message only when its text contains a double underscore.
 */
using UnityEngine;

public  class printMy {

	public static void printMyResult(System.Object message)
	{
		if(message.ToString().Contains("__"))
		{
			Debug.Log (message);
		}
	}
}
