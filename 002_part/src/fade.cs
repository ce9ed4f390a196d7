/*
 * Every frame logs the texture's alpha and forces it to 0.1.
 */
using UnityEngine;

public class fade : MonoBehaviour {

	void Update () {

		print("===========");

		Color c = guiTexture.color;

		print("==========="+c.a);

		c.a = 0.1f;



		print("==========="+c.a);

		guiTexture.color = c;
	}
}
