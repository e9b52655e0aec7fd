using UnityEngine;
using Core.Model;
using Core.DataObject;
using Core.Services;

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

    /// <summary>
    /// Places each active field that is one of the children at its saved position.
    /// </summary>
    void Start()
    {
        FieldServices fieldServices = new FieldServices();
        foreach (int id in fieldServices.getIdFieldActive())
        {
            if (id < transform.childCount)
            {
                Field field = fieldServices.getFieldById(id);
                transform.GetChild(id).position = new Vector3(field.PosXField, field.PosYField, 0);
            }
        }
    }
}
