/*
 * Spawns the machine objects when the scene starts. Start creates the two service objects and then
 * calls LoadMachine. LoadMachine reads machine records for ids 0 to 10. For each active one, it
 * instantiates the matching prefab from objMachine at the stored position, parents it under a
 * child of this object and copies id, status and food onto its MachineController. numberMachine
 * and numberMachineMax are overwritten for every active machine, so afterwards they hold the shop
 * counts of the last active id.
 */
using UnityEngine;
using  Core.Model;
using Core.DataObject;
using Core.Services;

public class MachineManager : Singleton<MachineManager>
{
    private ItemShop itemShop;
    private ItemShopServices itemShopServices;
    private Machine machine;
    private MachineServices machineServices;
    public int numberMachine;
    public int numberMachineMax;
    public GameObject cam, effectHarvest;
    public GameObject itemInstance;
    public GameObject[] objMachine;
    public Sprite[] listSpriteItemRiceMill, listSpriteItemToaster;
    public Sprite[] listSpriteItemMilkMachine, listSpriteItemFlourMachine, listSpriteItemCandyMachine;
    public Sprite[] listSpriteItemJuiceMachine, listSpriteItemFreezeMachine, listSpriteItemCennaryMachine;
    public Sprite[] listSpriteItemDryMachine, listSpriteItemOilMachine, listSpriteItemBeerMachine;


    private void Start() 
    {
        itemShopServices = new ItemShopServices();

        machineServices = new MachineServices();
        LoadMachine();
    }

    public void LoadMachine()
    {
        // The bound is fixed at 11, so objMachine must have at least 11 entries.
        for(int i = 0; i < 11; i++)
        {
             machine = machineServices.getMachineByID(i);
             if(machine.ActiveMachine == true)
             {
                // The shop record uses the loop index, while the parent below uses the record's
                // IdMachine.
                itemShop = itemShopServices.getItemShopById(i);
                numberMachine = itemShop.NumberItemShop;
                numberMachineMax = itemShop.NumberMaxItemShop;

                GameObject newMachine = Instantiate(objMachine[i], new Vector3(machine.PosXMachine, machine.PosYMachine, 0), Quaternion.identity);
                newMachine.GetComponent<MachineController>().idMachine = machine.IdMachine;
                // The parent is the child at index IdMachine, so this object needs a child for
                // every active machine id.
                newMachine.transform.SetParent(this.gameObject.transform.GetChild(machine.IdMachine));
                newMachine.GetComponent<MachineController>().idStatusMachine = machine.IdStatusMachine;
                newMachine.GetComponent<MachineController>().idFood = machine.IdFood;
             }
        }
    }
}
