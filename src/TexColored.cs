/*
 * Builds a new grayscale copy of a texture by weighting each pixel's red, green and blue by 0.299,
 * 0.587 and 0.114 and keeping alpha; a null source gives null.
 */
using UnityEngine;

public static class TexColored
{
	

	private static Vector3 dotV = new Vector3(0.299f,0.587f,0.114f);
	/// <summary>
	/// The source texture is only read, so it stays unchanged; Unity's GetPixels needs it to be
	/// readable.
	/// </summary>
	public static Texture2D Texture2DToGray(Texture2D sourceTex)
	{
	    if (sourceTex != null) {
	        Color [] pixels =  sourceTex.GetPixels ();
	        for (int i = 0; i < pixels.Length; i++) {
	            pixels [i] = Gray (pixels [i]);
	        }
	        Texture2D newTex = new Texture2D (sourceTex.width, sourceTex.height);
	        newTex.SetPixels (pixels);
	        newTex.Apply ();
	        return newTex;
	    }
	    return null;
	}

	private static Color Gray(Color col){
		Vector3 v3 = new Vector3 (col.r, col.g, col.b);
		// For example pure red (1,0,0) becomes gray 0.299 on all three channels.
		float gray = Vector3.Dot (v3, dotV);
		return new Color(){a=col.a,r=gray,g=gray,b=gray};
	}

}
