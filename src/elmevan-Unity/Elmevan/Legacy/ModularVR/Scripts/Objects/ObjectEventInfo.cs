/// <summary>
/// Bundles the slot, carrier and pickup object of one object event; the one-argument constructor
/// leaves slot and carrier null.
/// </summary>
public class ObjectEventInfo
{
	public ObjectSlot slot = null;
	public ObjectCarrier carrier = null;
	public ObjectForPickup ofp = null;

	public ObjectEventInfo(ObjectSlot slotObj, ObjectCarrier carrierObj, ObjectForPickup ofpObj)
	{
		slot = slotObj;
		carrier = carrierObj;
		ofp = ofpObj;
	}

	public ObjectEventInfo(ObjectForPickup ofpObj)
	{
		ofp = ofpObj;
	}
}
