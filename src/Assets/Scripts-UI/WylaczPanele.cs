using UnityEngine;

public class WylaczPanele : MonoBehaviour {
	public GameObject panelPola;public GameObject panelPastwiska;public GameObject panelSadu;
	public GameObject slider;public GameObject sliderPlynu;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void restartujPanele(){
		panelPola.SetActive(false);panelPastwiska.SetActive(false);panelSadu.SetActive(false);
		slider.GetComponent<UnityEngine.UI.Slider>().value = 0;sliderPlynu.GetComponent<UnityEngine.UI.Slider>().value = 0;
		GameObject[] hej = GameObject.FindGameObjectsWithTag("Dynamic");
		foreach(GameObject i in hej){
			if(i.layer == 18){
				Destroy(i);
			}
		}
	}
}
