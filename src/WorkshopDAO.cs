using System;

/// <summary>
/// Pinturas del taller: precio y tipo de cada color.
/// </summary>
[Serializable]
public class WorkshopDAO {
    [Serializable]
    public class ColorBO {
        public string id;
        public int index;
        public int price;
        public string type;
        public int type_index;
    }

    public ColorBO[] colors;

    public void Load(ColorInfo colorInfo)
    {
        ColorBO color = Array.Find(colors, x => x.id == colorInfo.id);
        if (color == null)
            return;
        colorInfo.index = color.index;
        colorInfo.price = color.price;
        colorInfo.type = color.type;
        colorInfo.type_index = color.type_index;
    }
}
