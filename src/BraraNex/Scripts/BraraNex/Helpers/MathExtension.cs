using UnityEngine;
using VR;

/// <summary>
/// Extension methods for mathematical
/// </summary>
public static partial class ComponentExtensions{

	/// <summary>
	/// Normalized a vector between 0 and 360 degrees
	/// </summary>
	/// <param name="v">V.  Vector to normalize</param>
	public static void Normalize360(ref this Vector3 v){
		// % keeps the dividend's sign, so -30 stays -30 here and the add below makes it 330.
		v.x = v.x % 360;
		v.y = v.y % 360;
		v.z = v.z % 360;
		if(v.x < 0) v.x += 360;
		if(v.y < 0) v.y += 360;
		if(v.z < 0) v.z += 360;
	}
}
