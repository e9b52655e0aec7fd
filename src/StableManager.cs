/*
 * Loads the saved stables into the scene when it starts. For each stable id from 1 to 9 that is
 * active, it places the matching prefab at the stored position under this object's child for that
 * id. It then passes the id, status and pet count to the stable's StableController and loads its
 * pets.
 */
using Core.Model;
using Core.DataObject;
using Core.Services;
using UnityEngine;
using UnityEngine.UI;

public class StableManager : Singleton<StableManager>
{
    ItemShop itemShop;
    ItemShopServices itemShopServices;
    Stable stable;
    StableServices stableServices;

    public int numberStable;
    public int numberStableMax;
    public GameObject cam;
    public GameObject effectHarvest;
    public GameObject effectText;
    //list of stable on scene 
    public GameObject[] objStable;
    //list of stable instantiate
    public GameObject[] listItemInstance;

    public Sprite[] listSpriteItem;
    public Sprite[] listSpriteItemHarvest;

    void Start()
    {
        itemShopServices = new ItemShopServices();
        stableServices = new StableServices();

        // LoadStable uses both services, so they are created first.
        LoadStable();
    }

    public void LoadStable()
    {
        // Id i uses prefab objStable[i - 1], so objStable needs at least nine entries.
        for(int i=1;i<10;i++)
        {
            stable = stableServices.getStableByID(i);

            if (stable.ActiveStable == true)
            {
                itemShop = itemShopServices.getItemShopById(i);

                // Each active stable overwrites these, so the last active one's shop values
                // remain.
                numberStable = itemShop.NumberItemShop;
                numberStableMax = itemShop.NumberMaxItemShop;
                GameObject objInstance = Instantiate(objStable[i - 1], new Vector3(stable.PosXStable, stable.PosYStable, 0), Quaternion.identity);
                objInstance.GetComponent<StableController>().idStable = stable.IdStable;

                // Stable id 1 goes under child 0, so this object needs a child for every active
                // id.
                objInstance.transform.SetParent(gameObject.transform.GetChild(stable.IdStable-1));

                objInstance.GetComponent<StableController>().idStatusStable = stable.IdStatusStable;
                objInstance.GetComponent<StableController>().numberPet = stable.NumberPet;
                //load pet on stable
                objInstance.GetComponent<StableController>().LoadPet(stable.NumberPet);
            }

        }
    }
}
