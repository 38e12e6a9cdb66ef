/*
 * Holds the colour ranges for body, windscreen and wheel cover, and looks up a colour by id within
 * the range for a given part.
 */
using UnityEngine;

public class ManagerWorkshop : Singleton<ManagerWorkshop> {
	[Header("Gama de colores")]
	public WorkShopValues bodyRange = new WorkShopValues(CarPart.Body);
	public WorkShopValues WindScreenRange = new WorkShopValues(CarPart.WindScreen);
	public WorkShopValues WheelCoverRange = new WorkShopValues(CarPart.WheelCover);
	
	public ColorInfo GetMaterialById(string id ,CarPart type) {
		ColorInfo color = null;

		WorkShopValues range;
		switch (type) {
		case CarPart.Body:
			range = bodyRange;
			break;
		case CarPart.WindScreen:
			range = WindScreenRange;
			break;
		case CarPart.WheelCover:
			range = WheelCoverRange;
			break;
		default:
			return null;
		}

		// Returns the first match, scanning tones in order; null when the part has no range or no
		// tone holds the id.
		foreach (var tone in range.tone) {
			color = System.Array.Find(tone.background, x => x.id == id);
			if (color != null) {
				break;
			}
		}

		if (color == null) {
			return color;
		}

		return color;
	}
}
