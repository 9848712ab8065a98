/*
 * Saves, loads and removes a sample Player through SerializationSystem under the key
 * "slot_1_player". LoadDefaults builds a player with a name, a level and three weapons and logs
 * it; Print logs the current player or notes that it is null. Deserialize replaces the field with
 * whatever SerializationSystem returns for the key.
 */
using System.Collections.Generic;
using VR.Serialization;
using UnityEngine;

public class StringSerializationTest : MonoBehaviour
{
    /// <summary>
    /// Plain data class; its ToString formats one line such as "[Weapon] : RPG - 10DMG".
    /// </summary>
    public class Weapon
    {
        public string weaponName;
        public float damage;

        public void SetName(string value)
        {
            weaponName = value;
        }
        public void SetDamage(float value)
        {
            damage = value;
        }

        public override string ToString()
        {
            return "[Weapon] : " 
                + weaponName + " - " 
                + damage + "DMG";
        }
    }

    public class Player
    {
        public Weapon[] weapons;
        public string playerName;
        public int level;

        /// <summary>
        /// Leaves level at 0 and the name null; Init is a separate step that sets level 1 and
        /// "Unnamed".
        /// </summary>
        public Player()
        {
        }

        public void Init()
        {
            level = 1;
            playerName = "Unnamed";
        }

        public void AddWeapon(string name, float damage)
        {
            // The first weapon creates a one-element array. Later ones go through PushSlot, and
            // the array it returns replaces the field.
            if (weapons == null)
            {
                weapons = new Weapon[1];
                weapons[0] = new Weapon();
                weapons[0].SetName(name);
                weapons[0].SetDamage(damage);
            }
            else
            {
                Weapon wep = new Weapon();
                wep.SetName(name);
                wep.SetDamage(damage);
                weapons = weapons.PushSlot(wep);
            }
        }

        public void AddLevel()
        {
            level++;
        }

        public void SetName(string value)
        {
            playerName = value;
        }

        public override string ToString()
        {
            // Builds one header line and then one indented line per weapon, each ending in a
            // newline.
            string final = "[Player] : " 
                + playerName + " - Level " 
                + level + "\n";
            foreach(Weapon wep in weapons)
            {
                final += "  " + wep.ToString() + "\n";
            }

            return final;
        }
    }

    /// <summary>
    /// Null until LoadDefaults or Deserialize assigns it.
    /// </summary>
    Player player;

    public void Serialize()
    {
        SerializationSystem.Serialize<Player>(player, "slot_1_player");
    }

    public void Deserialize()
    {
        player = SerializationSystem.Deserialize<Player>("slot_1_player");
    }

    public void Remove()
    {
        SerializationSystem.Remove("slot_1_player");
    }

    public void LoadDefaults()
    {
        // Init is not called, so level starts at 0 and the two AddLevel calls leave it at 2. The
        // weapons are added in the order Ak-47, RPG, Knife.
        player = new Player();
        Debug.Log("[StringSerializationTest] : Loaded defaults.");
        player.AddLevel();
        player.AddLevel();
        player.SetName("Terminator");
        player.AddWeapon("Ak-47", 2.0f);
        player.AddWeapon("RPG", 10.0f);
        player.AddWeapon("Knife", 3.0f);
        Debug.Log(player.ToString());
    }

    public void Print()
    {
        if(player == null)
        {
            Debug.Log("[StringSerializationTest]: Player is null.");
        }
        else
        {
            Debug.Log(player.ToString());
        }
    }
}
