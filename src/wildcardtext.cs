/*
 * Brightens a TextMesh from black toward white by 1/200 per physics step once a random 0–3 second
 * delay after level load passes.
 */
using UnityEngine;

public class wildcardtext : MonoBehaviour
{
	private int colorvalue;
	private float startdelay;
	private TextMesh t;
	
	void Start ()
	{
		t = gameObject.GetComponent<TextMesh>();
		colorvalue = 0;
		startdelay = Random.Range(0f,3f);
	}
	
	void FixedUpdate ()
	{
		if (startdelay < Time.timeSinceLevelLoad)
		{
			colorvalue += 1;
		}
		t.color = new Color(colorvalue/200f, colorvalue/200f, colorvalue/200f);
	}
}
