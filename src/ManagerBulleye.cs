using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Dianas: las insignias de cada tipo, leídas de data/Bulleyes.json, que van al maletero del coche al recogerlas.
/// </summary>
public class ManagerBulleye : Singleton<ManagerBulleye>
{
    private const string FILE_NAME = "data/Bulleyes.json";

    public delegate void CollectionableInfoPickedCallBack(BulleyeInfo info);
    public static event CollectionableInfoPickedCallBack OnCollectionableInfoPicked;

    // Una fila por tipo de diana, en el orden de BulleyesRewardType
    public BulleyesRewardBO[] rewards;

    void Awake()
    {
        JsonUtility.FromJsonOverwrite(File.ReadAllText(SceneManager.FindFile(FILE_NAME)), this);
    }

    public BulleyesRewardBO GetRewardByType(BulleyesRewardType type)
    {
        return rewards[(int)type];
    }

    // Se avisa antes de sumar: la GUI anima desde lo que había en el maletero
    public void PickBulleye(BulleyeInfo info)
    {
        if (OnCollectionableInfoPicked != null)
        {
            OnCollectionableInfoPicked(info);
        }
        Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.AddAmount(GetRewardByType(info.type).reward);
        info.gameObject.SetActive(false);
    }
}
