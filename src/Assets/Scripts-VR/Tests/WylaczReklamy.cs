using UnityEngine;
using VR;

public class WylaczReklamy : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void WylaczReklamyFunkcja()
    {
        // Sets only the global GUI flag; no ad object is touched here.
        VR_GameSystem.Inst.Gui.AdsEnabled = false;
    }
}
