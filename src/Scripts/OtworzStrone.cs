/*
 * Passes the public adres string to Application.OpenURL whenever OtworzStroneWWW is called.
 */
using UnityEngine;

public class OtworzStrone : MonoBehaviour {

	public string adres;

	public void OtworzStroneWWW()
	{
		Application.OpenURL(adres);
	}

}
