using UnityEngine;
using Core.Model;

/// <summary>
/// Parent of the farm's fields (child idField is field idField) and holder of what they share.
/// </summary>
public class FieldManager : Singleton<FieldManager>
{
    public GameObject objSeed;
    public GameObject objSycther;
    //one sprite a crop
    public Sprite[] listSpriteHarvest;
    public GameObject dialogLevel;
    public GameObject effectFullStore;
}
