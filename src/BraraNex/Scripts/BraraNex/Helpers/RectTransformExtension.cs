using UnityEngine;

/// <summary>
/// Extension methods for RectTransform
/// </summary>
public static partial class ComponentExtensions{

	/// <summary>
	/// Applies the saved layout to the rect transform
	/// </summary>
	/// <param name="rt">Rt. The rect transform to change</param>
	/// <param name="data">Data. The layout to apply</param>
	public static void SetData(this RectTransform rt, RectTransformData data){
		rt.anchorMin = data.anchorMin;
		rt.anchorMax = data.anchorMax;
		rt.pivot = data.pivot;
		rt.sizeDelta = data.sizeDelta;
		rt.anchoredPosition = data.anchoredPosition;
	}

	/// <summary>
	/// Saves the layout of the rect transform
	/// </summary>
	/// <returns>The layout.</returns>
	/// <param name="rt">Rt. The rect transform to read</param>
	public static RectTransformData GetData(this RectTransform rt){
		RectTransformData data = new RectTransformData();
		data.anchoredPosition = rt.anchoredPosition;
		data.sizeDelta = rt.sizeDelta;
		data.anchorMin = rt.anchorMin;
		data.anchorMax = rt.anchorMax;
		data.pivot = rt.pivot;
		return data;
	}
}
