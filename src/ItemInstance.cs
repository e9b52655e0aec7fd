/*
 * Drives a shop item being dragged onto the map. The object follows the pointer while camera touch
 * control is off and turns red while it overlaps another collider. On release it either buys and
 * places the real item or just disappears. A purchase charges coins through CoinManager and spawns
 * the matching prefab from ShopManager. The new object goes under the field, stable, machine or
 * decoration group chosen by idItem, and its position and the shop count are saved through the
 * service classes. Every release path turns camera touch control back on before destroying the
 * drag object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Core.DataObject;
using Core.Services;
using Core.Model;

public class ItemInstance : MonoBehaviour
{

    //-----------Manager----------------//
    private CoinManager coinManager;
    private ShopManager shopManager;
    private FieldManager fieldManager;
    //-----------DataObject----------//
    private ItemShop itemShop;
    //----------Service--------------//
    private ItemShopServices itemShopServices;
    private FieldServices fieldServices;
    private StableServices stableServices;
    private MachineServices machineServices;
    private DecorationServices decorationServices;

    [Header("Select")]
    public int idItem;
    /// <summary>
    /// Set while another collider overlaps; a true value blocks placement in CastRay.
    /// </summary>
    public bool checkInstance;//false-Instance||true-not

    Vector3 posStart;

    void Start()
    {
        //Load manager
        coinManager = CoinManager.Instance;
        shopManager = ShopManager.Instance;
        fieldManager = FieldManager.Instance;

        // The spawn point is remembered so that a release with no movement can be told apart from
        // a drag.
        posStart = transform.position;
    }

    private void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.tag != null)
        {
            checkInstance = true;
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1, .5f, .5f);
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag != null)
        {
            checkInstance = false;
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Turned off every frame so that dragging the item does not also pan the camera.
        Camera.main.GetComponent<BitBenderGames.TouchInputController>().enabled = false;

        Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        gameObject.transform.position = new Vector2(pos.x,pos.y);

        if (Input.GetMouseButtonUp(0))
        {
            // Clears the flag on the shop button that started this drag, whatever the outcome.
            shopManager.listItem[idItem].GetComponent<ItemShopController>().checkInstance = false;

            float distance = Vector3.Distance(posStart, transform.position);

            // Any movement at all, even a fraction of a unit, counts as a drag.
            if (distance > 0)
            {
                CastRay();
            }
            else
            {
                Camera.main.GetComponent<BitBenderGames.TouchInputController>().enabled = true;
                Destroy(gameObject);
            }
        }
    }

    void CastRay()
    {

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity);

        // Placement happens only when the ray from the pointer hits no 2D collider at all; hitting
        // the house or anything else cancels the drag.
        if (hit  && hit.collider.gameObject.tag == "house_home")
        {
            Camera.main.GetComponent<BitBenderGames.TouchInputController>().enabled = true;
            Destroy(gameObject);
        }
        else if(hit)
        {
            //không làm gì nữa
            Camera.main.GetComponent<BitBenderGames.TouchInputController>().enabled = true;
            Destroy(gameObject);
        }
        else
        {
            Camera.main.GetComponent<BitBenderGames.TouchInputController>().enabled = true;
            // Even over empty ground, an item that still overlaps a collider is dropped without
            // being bought.
            if (!checkInstance)
            {
                InstantiateItem();
            }
            Destroy(gameObject);
        }
    }

    public void InstantiateItem()
    {
        itemShopServices = new ItemShopServices();

        itemShop = itemShopServices.getItemShopById(idItem);

        // The price is read from the saved shop data for idItem; with too few coins nothing is
        // charged or spawned.
        if (coinManager.numberCoin >= itemShop.PriceItemShop)
        {

            coinManager.MinusCoin(0,itemShop.PriceItemShop);

            GameObject item = Instantiate(shopManager.listItemInstance[idItem], transform.position, Quaternion.identity);

            //set position
            if (idItem == 0)
            {
                fieldServices = new FieldServices();
                item.transform.SetParent(shopManager.field.transform);
                // After SetParent the new field is the last child, so its id is childCount minus
                // one; with three fields already present it becomes id 3.
                item.GetComponent<FieldController>().idField = shopManager.field.transform.childCount - 1;
                fieldServices.SaveFieldActived(shopManager.field.transform.childCount - 1,0,0, false);
                fieldServices.SaveFieldPosition(shopManager.field.transform.childCount - 1,item.transform.position.x, item.transform.position.y);
            }
            else if (idItem > 0 && idItem < 10)
            {
                stableServices = new StableServices();
                // Ids 1 to 9 are stables, each placed under the stable group child at idItem minus
                // one.
                item.transform.SetParent(shopManager.stable.transform.GetChild(idItem - 1));
                item.GetComponent<StableController>().idStable = idItem;
                stableServices.SaveStableActived(idItem,0,0);
                stableServices.SaveStablePosition(idItem,true, item.transform.position.x, item.transform.position.y);
            }
            else if(idItem >= 19 && idItem < 30)
            {
                machineServices = new MachineServices();
                item.transform.SetParent(shopManager.machine.transform.GetChild(idItem - 19));
                // Ids 19 to 29 map to machines 0 to 10; for example, id 21 becomes machine 2 under
                // child 2.
                item.GetComponent<MachineController>().idMachine = idItem - 19;
                machineServices.SaveMachineActived(idItem - 19,0,0);
                machineServices.SaveMachinePosition(idItem - 19, true, item.transform.position.x, item.transform.position.y);
            }
            else if(idItem >= 30 && idItem < 41)
            {
                decorationServices = new DecorationServices();
                // Ids 30 to 40 are decorations; id 30 goes under child 1 with idDecoration 0.
                item.transform.SetParent(shopManager.decoration.transform.GetChild(idItem - 29));
                item.GetComponent<DecorationController>().idDecoration = idItem - 30;
                decorationServices.SaveDecorationPosition(idItem - 30, true, item.transform.position.x, item.transform.position.y);
            }

            // The bought count is raised and saved together with the max so that the shop button
            // can show it as (count/max).
            itemShop.NumberItemShop++;
            itemShopServices.SaveItemShopActive(idItem, itemShop.NumberItemShop, itemShop.NumberMaxItemShop);

            //set number
            shopManager.listItem[idItem].GetComponent<ItemShopController>().txtNumber.text = "(" + itemShop.NumberItemShop + "/" + itemShop.NumberMaxItemShop + ")";

        }
        else
        {
            StartCoroutine(delayShowDialogNotMoney());
        }
    }

    IEnumerator delayShowDialogNotMoney()
    {
        if(Application.internetReachability != NetworkReachability.NotReachable)
        {
            yield return new WaitForSeconds(.6f);
        }
    }
}
