/*
 * Scales coordinates laid out for an 800 by 480 screen to the current screen; getX(400) on a
 * 1920-wide screen gives 960. percX and percY compute the same values.
 */
using UnityEngine;

public class Utils {

	public static float getX ( float valX)
	{
		float x = valX/800f * 100;

		return ( (x / 100) * (Screen.width));
	}
	

	public static float getY ( float valY)
	{
		float y = valY/480f * 100;

		return ( (y / 100) * (Screen.height ) );
	}
	
	public bool isBackKeyPressed(){
		return Input.GetKeyDown(KeyCode.Escape);
	}
	
	
	
	public static float percX ( float valX)
	{
		float x = valX/800f * 100;

		return ( (x / 100) * (Screen.width));
	}
	

	public static float percY ( float valY)
	{
		float y = valY/480f * 100;

		return ( (y / 100) * (Screen.height ) );
	}
	
}
