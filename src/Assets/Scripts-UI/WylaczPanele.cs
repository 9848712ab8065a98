/*
 * Resets the farm panels: it hides the field, pasture and orchard panels, zeroes both sliders, and
 * destroys dynamic-tagged objects.
 */
using UnityEngine;
using UnityEngine.UI;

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
		slider.GetComponent<Slider>().value = 0;sliderPlynu.GetComponent<Slider>().value = 0;
		GameObject[] obiektyDynamiczne = GameObject.FindGameObjectsWithTag(GameObjectTags.Dynamic);
		foreach(GameObject obiekt in obiektyDynamiczne){
			// Of the dynamic-tagged objects, only those on layer 18 are destroyed; the rest stay.
			if(obiekt.layer == 18){
				Destroy(obiekt);
			}
		}
	}
}
