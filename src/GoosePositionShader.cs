/*
 * Sends the goose's position plus offset to the global shader vector GoosePos each LateUpdate,
 * defaulting to the first registered goose and using 4000 on every axis when none is active.
 */
using UnityEngine;

public class GoosePositionShader : MonoBehaviour
{
	public Goose goose;
	public Vector3 offset;

	void Start()
    {
    	if (goose == null)
    	{
	    	goose = GameManager.instance.allGeese[0];
	    }
    }

    void LateUpdate()
    {
    	Vector3 position = Vector3.one * 4000;
        if (goose && goose.isActiveAndEnabled)
        	position = goose.transform.position;
        Shader.SetGlobalVector("GoosePos", position + offset);
    }
}
