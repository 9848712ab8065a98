using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One garage entry for a GameVehicle. It shows whether the vehicle is locked or spawned, plus its
/// name and localized type.
/// </summary>
public class VehicleGarageButton : MonoBehaviour
{
    public GameObject lockedImage;
    public GameObject darkenImage;
    public Image vehicleImage;
    public Text nameText;
    public Text typeText;

    public GameVehicle vehicle;

    public GameObject languageSystem;

    public void OnEnable()
    {
        // vehicle is used here without a check, so it must be assigned before the object is
        // enabled. The listeners keep the images in step with spawns and despawns.
        vehicle.OnVehicleSpawn.AddListener(OnVehicleSpawn);
        vehicle.OnVehicleDespawn.AddListener(OnVehicleDespawn);
        UpdateState();
    }

    public void OnDisable()
    {
        vehicle.OnVehicleSpawn.RemoveListener(OnVehicleSpawn);
        vehicle.OnVehicleDespawn.RemoveListener(OnVehicleDespawn);
    }

    private void UpdateState()
    {
        if (lockedImage != null)
        {
            if (vehicle.IsUnlocked == false)
            {
                lockedImage.SetActive(true);
            }
            else
            {
                lockedImage.SetActive(false);
            }
        }

        if (darkenImage != null)
        {
            // The entry is darkened while its vehicle is in the world.
            if (vehicle.IsSpawned == true)
            {
                darkenImage.SetActive(true);
            }
            else
            {
                darkenImage.SetActive(false);
            }
        }
    }

    //called when vehicle spawn
    private void OnVehicleSpawn(Vehicle veh)
    {
        UpdateState();
    }

    //called when vehicle despawn
    private void OnVehicleDespawn(Vehicle veh)
    {
        UpdateState();
    }

    public void SetVehicle(GameVehicle gv)
    {
        vehicle = gv;

        //set image
        if (gv.vehiclePrefab.vehicleImage != null)
        {
            // If the prefab has no image, the previous sprite stays.
            vehicleImage.sprite = gv.vehiclePrefab.vehicleImage;
        }

        //set name text
        nameText.text = gv.vehiclePrefab.vehicleName;

        //set type text
        string type = Vehicle.TypeToString(gv.vehiclePrefab.type);

        // Looked up by name on every call, replacing any inspector value. An object named
        // "Languages" must exist.
        languageSystem = GameObject.Find("Languages");

        // These compare against the exact strings in Vehicle.typeNames, so renaming an entry there
        // silently breaks its match here. Types not listed, such as tractor or combine, get empty
        // text.
        if (type == "Naczepa")
        {
            type = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 73];
        }
        else if (type == "Kontener przewoźny")
        {
            type = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 75];
        }
        else if (type == "Zraszacz")
        {
            type = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 72];
        }
        else if (type == "Rozsiewacz nasion")
        {
            type = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 78];
        }
        else if (type == "Zgrabiarka")
        {
            type = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 77];
        }
        else if (type == "Kosiarka")
        {
            type = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 76];
        }
        else if (type == "Kultywator")
        {
            type = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 74];
        }
        else if (type == "Cysterna")
        {
            type = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 79];
        }
        else if (type == "Transport zwierząt")
        {
            type = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 80];
        }
        else
        {
            type = string.Empty;
        }

        typeText.text = type;

        UpdateState();
    }

    public void SpawnVehicle()
    {
        vehicle.Spawn();
        UpdateState();
    }
}
