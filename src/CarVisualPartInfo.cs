/*
 * Inspector data for one visual car part: type, ID, price, name, description and offset.
 */
using UnityEngine;

[System.Serializable]
public class CarVisualPartInfo : MonoBehaviour
{
    public CarPartType carParType;
    public int ID;
    public float price;
    public string name;
    public string description;
    public Vector3 relativePosition;
}
