/*
 * Writes offset and distance values into each material that uses the Platogo/CurvedAlpha shader,
 * on every renderer that FindObjectsOfType returns. Start copies the x and y of the offset vector
 * into the running shader values. setShaderRotationValue writes a fixed offset built from the
 * negated maxima. changeShaderValueWhileRunning moves x and y by speed times frame time and
 * reverses direction at the limits before writing them out.
 */
using System;
using UnityEngine;

public class CurveControllerScript : MonoBehaviour
{
	//Shader properties
	float shaderXValue;
	float shaderYValue;
	
	public float shaderMaxX = 10;
	public float shaderMaxY = 5;
	Vector4 shaderOffSetVal = Vector4.zero;
	float shaderDistance = 100.0f;
	float shaderInceXFactor = 1;
	float shaderInceYFactor = 1;
	float xSpeedForShader = 0.1f;
	float ySpeedForShader = 0.5f;		

	// Use this for initialization
	void Start () {
		setShaderValueInStart ();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//Shader code
	void setShaderValueInStart(){
		shaderXValue = shaderOffSetVal.x;
		shaderYValue = shaderOffSetVal.y;
		
	}
	//METHOD TO SET THE SHADER ROTATION VALUE
	public void setShaderRotationValue(){
		UnityEngine.Object[] renderers = FindObjectsOfType(typeof(Renderer));
		
		foreach(Renderer renderer_unit in renderers)
		{
			// Reading Renderer.materials gives each renderer its own material instances, so these
			// writes change only those renderers and not the shared material assets.
			Material[] materials = renderer_unit.materials;
			foreach(Material material in materials){
				if(material.shader.name == "Platogo/CurvedAlpha"){
					shaderYValue = -1;
					// With the default maxima 10 and 5 and an offset vector of zeros, this writes
					// (-10, -5, 0, 0).
					material.SetVector("_QOffset",new Vector4(-shaderMaxX, -shaderMaxY,shaderOffSetVal.z,shaderOffSetVal.w));
					material.SetFloat("_Dist",shaderDistance);
				}
			}
		}
	}
	
	//METHOD TO CHANGE SHADER VALUE WHILE RUNNING
	void changeShaderValueWhileRunning(){
		
		//Calculate value
		shaderXValue = shaderXValue + shaderInceXFactor*xSpeedForShader*Time.deltaTime;
		// At 0.1 units per second, x takes 100 seconds to go from 0 to 10. The factor then turns
		// to -1 and x falls back. Y flips only once it passes the limit, while x flips on reaching
		// it.
		if (Mathf.Abs (shaderXValue) >= Mathf.Abs (shaderMaxX)) {
			shaderInceXFactor = shaderInceXFactor * -1;
		}
		shaderYValue = shaderYValue + shaderInceYFactor * ySpeedForShader * Time.deltaTime;
		if(Mathf.Abs(shaderYValue) > Mathf.Abs(shaderMaxY))
		{
			shaderInceYFactor = shaderInceYFactor * -1;
		}
		UnityEngine.Object[] renderers = FindObjectsOfType(typeof(Renderer));
		
		foreach(Renderer renderer_unit in renderers)
		{
			Material[] materials = renderer_unit.materials;
			foreach(Material material in materials){
				if(material.shader.name == "Platogo/CurvedAlpha"){
					shaderYValue = -1;
					material.SetVector("_QOffset",new Vector4(shaderXValue, shaderYValue,shaderOffSetVal.z,shaderOffSetVal.w));
					material.SetFloat("_Dist",shaderDistance);
				}
			}
		}
		
		
		
	}
}
