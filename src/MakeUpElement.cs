/*
 * Pairs a GameObject with a texture and a flag for whether it has been saved.
 */
using UnityEngine;

public class MakeUpElement : MonoBehaviour
{
	public GameObject target;
	public Texture2D saveTexture;
	public bool isSaved;

	public MakeUpElement(GameObject oj, Texture2D texture)
	{
		target = oj;
		saveTexture = texture;
		isSaved = false;
	}
	public MakeUpElement(GameObject oj)
	{
		target = oj;
		// Builds a blank texture the size of the target's main texture and does not copy its
		// pixels.
		var the = target.GetComponent<Renderer>().material.GetTexture("_MainTex");
		saveTexture = new Texture2D(the.width, the.height);
		isSaved = false;
	}
}
