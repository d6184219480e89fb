/*
 * Sets a material's color alpha by copying the Color struct, editing it, then assigning it back.
 */
using UnityEngine;

public static class MaterialExtensions {
	public static void SetAlpha(this Material self, float a) {
		var c = self.color;
		c.a = a;
		self.color = c;
	}
}
