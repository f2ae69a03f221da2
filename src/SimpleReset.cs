/*
 * A single public method that calls Loading.Restart.
 */
using UnityEngine;

public class SimpleReset : MonoBehaviour
{
	public void Reset()
	{
		Loading.Restart();
	}
}
