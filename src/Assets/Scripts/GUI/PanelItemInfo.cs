using UnityEngine;
using UnityEngine.UI;
using System;

public class PanelItemInfo : MonoBehaviour
{

	public PanelItemInfo.PanelItemInfoType panelType;

	//interface value in which boxes will fill and yello text will show up. Ranges from 0 to 1
	private float value;
	
	public float Value
	{
		get { return value; }
		set { SetValue(value); }
	}
	
	[System.Serializable]
	public class ColorKeyframe
	{
		public Color color;
		
		[Tooltip("Value reprezenting the fill percentage from 0.0 to 1.0f where the color should be applied.")]
		public float value;
	}

	[SerializeField]
	private Image[] pointBoxes;

	[SerializeField]
	[Tooltip("Used only in PIIT_PERCENT or PIIT_VALUE type.")]
	private Text valueText;
	
	//first color should start at v = 0.0f
	//color on index 0 is when value = 0.0f
	//colors must be ordered from least significant to most significant
	[SerializeField]
	private ColorKeyframe[] colors;
	
	private Action<float> OnSetValue;
	
	public enum PanelItemInfoType
	{
		PIIT_BOXES, PIIT_PERCENT, PIIT_VALUE
	}
	
	public void Start()
	{
		if(colors.Length == 0)
		{
			Debug.Log("[PanelItemInfo] colors length is 0! This is not allowed.", this);
			enabled = false;
			return;
		}
	}
	
	public void OnEnable()
	{
		switch (panelType)
		{
			case PanelItemInfoType.PIIT_BOXES:
	            OnSetValue = SetValueBoxes;
				break;
			case PanelItemInfoType.PIIT_PERCENT:
	            OnSetValue = SetValuePercent;
				break;
			case PanelItemInfoType.PIIT_VALUE:
	            OnSetValue = SetValueSimple;
				break;
			default: break;
		}
	}
	
	public void OnDisable()
	{
	}
	
	private Color GetColor(float value)
	{
		float highestT = -1.0f;
		int highestI = -1;
		for(var i = 0; i < colors.Length; i++)
		{
			if(colors[i].value > highestT &&
			   colors[i].value <= value)
			{
				highestI = i;
			}
		}
		
		if(highestI == -1) return Color.white;
		return colors[highestI].color;
	}
	
	private void SetValueSimple(float v)
	{
		value = v;
		valueText.text = v.ToString();
		valueText.color = GetColor(v);
	}
	
	private void SetValuePercent(float v)
	{
		value = v;
		valueText.text = v.ToString("p1");
		valueText.color = GetColor(v);
	}
	
	private void SetValueBoxes(float v)
	{
		value = Mathf.Clamp(v, 0.0f, 1.0f);
	
        int enabledBoxes = (int)Mathf.Floor(value * pointBoxes.Length);

        Color guiColor = GetColor(value);

        int i;
        for (i = 0; i < enabledBoxes; i++)
        {
            pointBoxes[i].enabled = true;
            pointBoxes[i].color = guiColor;
        }

        for (i = enabledBoxes; i < pointBoxes.Length; i++)
        {
            pointBoxes[i].enabled = false;
            pointBoxes[i].color = guiColor;
        }
	}
	
	public void SetValue(float v)
	{
		OnSetValue(v);
	}
	
	public void SetChildrenAsBoxes()
	{
		var count = transform.childCount;
		if(count == 0)
			return;
		int i = 0;
		pointBoxes = new Image[count];
		foreach(Transform child in transform)
		{
			pointBoxes[i] = child.GetComponent<Image>();
			i++;
		}
		pointBoxes = pointBoxes.TrimNulls();
	}
}
