/*
 * Plays a pickup sound and destroys this object when it collides with a player-tagged object.
 */
using UnityEngine;
using VR;

public class DestroyOnTouchWithPlayer : MonoBehaviour
{
    public VR_SoundSet pickupSound;

    public void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag.Equals(GameObjectTags.Player))
        {
            VR_GameSystem.Inst.Audio.Play(pickupSound);
            Destroy(gameObject);
        }
    }
}
