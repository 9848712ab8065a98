/*
 * Vehicle subtype that adds attachment, wheel animation and cargo references.
 */
using UnityEngine;

public class VehicleTrailer : Vehicle
{
    public Attachment attachment;
    public WheelsAnimator wheelAnimator;
    public ObjectCarrier objects;
}
