/*
 * Forwards Add and Remove to its owning ObjectiveCounter. Both do nothing until ConnectProxy has
 * set owner.
 */
using UnityEngine;

public class ObjectiveCounterProxy : MonoBehaviour
{
    [HideInInspector]
    public ObjectiveCounter owner;

    public void Add()
    {
        if (owner != null)
        {
            owner.Add();
        }
    }

    public void Remove()
    {
        if (owner != null)
        {
            owner.Remove();
        }
    }
}
