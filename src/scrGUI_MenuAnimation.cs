/*
 * Cycles the material through six textures, moving one frame ahead in FixedUpdate whenever over
 * 0.03 seconds have passed; modulo 6 wraps the index.
 */
using UnityEngine;

public class scrGUI_MenuAnimation : MonoBehaviour {

	private int intMenuTextureIndex;
	private float fltTimer;

	// Menu Array
	public Texture2D[] texMenu = new Texture2D[6];

	// Animation
	private float fltAnimationSpeed = 0.03f;

	void FixedUpdate()
	{
		if(Time.time - fltTimer > fltAnimationSpeed)
		{
			intMenuTextureIndex++;
			renderer.material.mainTexture = texMenu[intMenuTextureIndex % 6];

			fltTimer = Time.time;
		}
	}
}
