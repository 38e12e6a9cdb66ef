using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lista de coches del garaje: una ficha por cada coche de ManagerCarInfo, y las animaciones al elegir uno.
/// </summary>
public class GUIWdCarsGrid : MonoBehaviour {
    public UIGrid grid;
    public GameObject prefabCarElement;

    [Header("Tweens al elegir coche")]
    public TweenAlpha tA_1;
    public TweenAlpha tA_2;
    public TweenPosition tP_1;
    public TweenPosition tP_2;

    [HideInInspector]
    public List<Transform> scrollElements = new List<Transform>();

    void Start()
    {
        foreach (CarInfo carInfo in Singleton<ManagerCarInfo>.instance.cars)
        {
            GameObject obj = NGUITools.AddChild(grid.gameObject, prefabCarElement);
            obj.name = "BtCar" + carInfo.ID;
            GUIWdScrollCarElement element = obj.GetComponent<GUIWdScrollCarElement>();
            element.carInfo = carInfo;
            element.Init();
            scrollElements.Add(obj.transform);
        }
        grid.Reposition();
    }
}
