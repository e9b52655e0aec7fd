/*
 * Drives one shop entry. LoadData fetches the entry's record by idItemShop from ItemShopServices,
 * copies its price, owned count, maximum and unlock level into public fields, and fills the labels
 * in Vietnamese or English according to LanguageManager's flag. It also swaps the entry's image
 * between a locked and an unlocked sprite by comparing LevelManager's current level with the
 * unlock level. A drag that starts more than 0.15 seconds after the press spawns a placeable copy
 * of the item. ClickX buys one unit for a stable: it charges coins, refreshes that stable's pets,
 * saves both records and moves the tutorial past step 7.
 */
using Core.Model;
using UnityEngine;
using UnityEngine.UI;

public class ItemShopController : Singleton<ItemShopController>
{
    /// <summary>
    /// These manager references are fetched in Start rather than at declaration, so they stay null
    /// until Start has run.
    /// </summary>
    LevelManager levelManager;
    /// <summary>
    /// Cached record for idItemShop. LoadData, DragX and ClickX each re-read it from a new
    /// ItemShopServices before using it, so it reflects the saved state at that moment rather than
    /// an earlier snapshot.
    /// </summary>
    Core.DataObject.ItemShop itemShop;
    Core.Services.ItemShopServices itemShopServices;
    Core.Services.StableServices stableServices;
    ShopManager shopManager;
    LanguageManager languageManager;
    CoinManager coinManager;
    StableManager stableManager;
    /// <summary>
    /// Time.time of the last press on this object's collider. DragX measures against it so that a
    /// quick tap does not count as a drag.
    /// </summary>
    float mouseTimer = 0;
    /// <summary>
    /// Becomes true once DragX has spawned a copy. While it is true, further drags on this entry
    /// spawn nothing, and nothing in this class sets it back to false.
    /// </summary>
    public bool checkInstance = false;
    /// <summary>
    /// Key of the shop record and index into both of ShopManager's sprite lists. It is public, so
    /// each entry can be given its own id from outside this class.
    /// </summary>
    public int idItemShop = 0;
    /// <summary>
    /// LoadData copies these from the record for display. ClickX and DragX read the record directly
    /// instead, so these values can lag behind a purchase until LoadData runs again.
    /// </summary>
    public int priceitemshop = 0;
    public int numberitemshop = 0;
    public int numbermaxitemshop = 0;
    public int levelopenitemshop = 0;
    public Text txtInforName;
    public Text txtInforPrice;
    public Text txtInforProduct;
    public Text txtInforLevel;
    public Text txtLock;
    public Text txtNumber;
    public GameObject itemInstance;
    public GameObject imgItemShop;
    /// <summary>
    /// On the first activation Unity calls OnEnable before Start, while languageManager and
    /// levelManager are still null, so LoadData would throw. The catch drops that case, and Start
    /// repeats the load once the references exist. Later re-enables refresh the labels with the
    /// references already set.
    /// </summary>
    private void OnEnable()
    {
        try
        {
            LoadData();
        }
        catch
        {

        }
    }
    /// <summary>
    /// The four manager references must be assigned before LoadData runs, because it dereferences
    /// languageManager, levelManager and shopManager.
    /// </summary>
    void Start()
    {
        levelManager = LevelManager.Instance;
        shopManager = ShopManager.Instance;
        languageManager = LanguageManager.Instance;
        coinManager = CoinManager.Instance;
        LoadData();
    }
    /// <summary>
    /// Re-reads the record, then rebuilds every label and the item image from it.
    /// </summary>
    public void LoadData()
    {
        itemShopServices = new Core.Services.ItemShopServices();
        itemShop = itemShopServices.getItemShopById(idItemShop);
        priceitemshop = itemShop.PriceItemShop;
        numberitemshop = itemShop.NumberItemShop;
        numbermaxitemshop = itemShop.NumberMaxItemShop;
        levelopenitemshop = itemShop.LevelOpenItemShop;
        // The Vietnamese and English branches mirror each other case for case. They use the same
        // ids and the same count and lock logic, and only the wording differs.
        if (languageManager.checkLanguageVietNamese == true)
        {
            // Ids 0 to 40 each have a case. Any other id matches none, so the name and product
            // labels keep whatever text they already held, while the price, level and count lines
            // still update.
            switch (idItemShop)
            {
                case 0:
                    txtInforName.text = "Ô đất";
                    txtInforProduct.text = "Trồng Trọt";
                    break;
                case 1:
                    txtInforName.text = "Chuồng gà";
                    txtInforProduct.text = "Sản phẩm: Trứng";
                    break;
                case 2:
                    txtInforName.text = "Chuồng bò";
                    txtInforProduct.text = "Sản phẩm: Sữa";
                    break;
                case 3:
                    txtInforName.text = "Chuồng cừu";
                    txtInforProduct.text = "Sản phẩm: Lông";
                    break;
                case 4:
                    txtInforName.text = "Chuồng Heo";
                    txtInforProduct.text = "Sản phẩm: Thịt";
                    break;
                case 5:
                    txtInforName.text = "Ao cá Hề";
                    txtInforProduct.text = "Sản phẩm: Cá Hề";
                    break;
                case 6:
                    txtInforName.text = "Ao cá Koi";
                    txtInforProduct.text = "Sản phẩm: Cá Koi";
                    break;
                case 7:
                    txtInforName.text = "Chuồng Vịt";
                    txtInforProduct.text = "Sản phẩm: Trứng";
                    break;
                case 8:
                    txtInforName.text = "Chuồng Thỏ";
                    txtInforProduct.text = "Sản phẩm: Thỏ";
                    break;
                case 9:
                    txtInforName.text = "Chuồng Dê";
                    txtInforProduct.text = "Sản phẩm: Sữa";
                    break;
                case 10:
                    txtInforName.text = "Gà Mái Mơ";
                    txtInforProduct.text = "Sản phẩm: Trứng";
                    break;
                case 11:
                    txtInforName.text = "Bò Kobe";
                    txtInforProduct.text = "Sản phẩm: Sữa";
                    break;
                case 12:
                    txtInforName.text = "Cừu Tây Tạng";
                    txtInforProduct.text = "Sản phẩm: Lông";
                    break;
                case 13:
                    txtInforName.text = "Heo Sữa";
                    txtInforProduct.text = "Sản phẩm: Thịt";
                    break;
                case 14:
                    txtInforName.text = "Cá Hề";
                    txtInforProduct.text = "Sản phẩm: Cá";
                    break;
                case 15:
                    txtInforName.text = "Cá Koi";
                    txtInforProduct.text = "Sản phẩm: Cá";
                    break;
                case 16:
                    txtInforName.text = "Vịt Xiêm";
                    txtInforProduct.text = "Sản phẩm: Trứng";
                    break;
                case 17:
                    txtInforName.text = "Thỏ Xám";
                    txtInforProduct.text = "Sản phẩm: Thỏ";
                    break;
                case 18:
                    txtInforName.text = "Dê Núi";
                    txtInforProduct.text = "Sản phẩm: Sữa";
                    break;
                case 19:
                    txtInforName.text = "Máy Xay";
                    txtInforProduct.text = "Sản phẩm: Thức Ăn";
                    break;
                case 20:
                    txtInforName.text = "Nhà Máy Bột";
                    txtInforProduct.text = "Sản phẩm: Bột";
                    break;
                case 21:
                    txtInforName.text = "Nhà Máy Sữa";
                    txtInforProduct.text = "Sản phẩm: Kem";
                    break;
                case 22:
                    txtInforName.text = "Lò Nướng";
                    txtInforProduct.text = "Sản phẩm: Bánh";
                    break;
                case 23:
                    txtInforName.text = "Nhà Máy Kẹo";
                    txtInforProduct.text = "Sản phẩm: Kẹo";
                    break;
                case 24:
                    txtInforName.text = "Máy Ép Quả";
                    txtInforProduct.text = "Sản phẩm: Nước Ngọt";
                    break;
                case 25:
                    txtInforName.text = "Tủ Lạnh";
                    txtInforProduct.text = "Sản phẩm: Đồ Lạnh";
                    break;
                case 26:
                    txtInforName.text = "Máy Đồ Hộp";
                    txtInforProduct.text = "Sản phẩm: Đồ Hộp";
                    break;
                case 27:
                    txtInforName.text = "Nhà Máy Sấy";
                    txtInforProduct.text = "Sản phẩm: Quả Sấy";
                    break;
                case 28:
                    txtInforName.text = "Nhà Máy Dầu";
                    txtInforProduct.text = "Sản phẩm: Dầu Ăn";
                    break;
                case 29:
                    txtInforName.text = "Nhà Máy Bia";
                    txtInforProduct.text = "Sản phẩm: Đồ Hộp";
                    break;
                case 30:
                    txtInforName.text = "Giỏ Hoa Cúc";
                    txtInforProduct.text = "\"Tình bạn mãi mãi\"";
                    break;
                case 31:
                    txtInforName.text = "Giỏ Hoa Hồng";
                    txtInforProduct.text = "\"Sử giả tình yêu\"";
                    break;
                case 32:
                    txtInforName.text = "Oải Hương";
                    txtInforProduct.text = "\"Vạn điều may!\"";
                    break;
                case 33:
                    txtInforName.text = "Giỏ Hoa Huệ";
                    txtInforProduct.text = "\"Gia đình êm ấm\"";
                    break;
                case 34:
                    txtInforName.text = "Trạng Nguyên";
                    txtInforProduct.text = "\"Đoàn tụ, sum vầy\"";
                    break;
                case 35:
                    txtInforName.text = "Giỏ Xuyến Chi";
                    txtInforProduct.text = "\"Bình an nhẹ nhàng\"";
                    break;
                case 36:
                    txtInforName.text = "Ghế Cổ";
                    txtInforProduct.text = "\"1000 năm tuổi..\"";
                    break;
                case 37:
                    txtInforName.text = "Bàn Ăn";
                    txtInforProduct.text = "\"Hàng Thụy Sỹ\"";
                    break;
                case 38:
                    txtInforName.text = "Bonsai Nhỏ";
                    txtInforProduct.text = "\"Long Phụng!\"";
                    break;
                case 39:
                    txtInforName.text = "Bonsai Lớn";
                    txtInforProduct.text = "\"Thế giới nhỏ\"";
                    break;
                case 40:
                    txtInforName.text = "Tiên Cá";
                    txtInforProduct.text = "\"Dưới biển Đông\"";
                    break;
            }
            txtInforPrice.text = "Giá: " + priceitemshop;
            txtInforLevel.text = "Cấp độ: " + levelopenitemshop;
            // Shows the owned count over the maximum; for example, 2 owned of a maximum of 5 gives
            // "(2/5)".
            txtNumber.text = "(" + numberitemshop + "/" + numbermaxitemshop + ")";
            // The test is strictly less than. A player at level 3 sees an entry that unlocks at
            // level 5 as locked, while at level 5 it is already open. Locking also turns off
            // raycastTarget, so the UI image ignores pointer events while locked.
            if (levelManager.numberLevel < levelopenitemshop)
            {
                txtLock.gameObject.SetActive(true);
                txtLock.text = "Khóa";
                // Both sprite lists are indexed by idItemShop, so each list needs an entry at
                // every id in use, or this lookup fails.
                imgItemShop.GetComponent<Image>().sprite = shopManager.listSpriteItemLock[idItemShop];
                imgItemShop.GetComponent<Image>().raycastTarget = false;
                // SetNativeSize resizes the image to the new sprite's pixel size, since the locked
                // and unlocked sprites need not share dimensions.
                imgItemShop.GetComponent<Image>().SetNativeSize();
            }
            else
            {
                txtLock.gameObject.SetActive(false);
                imgItemShop.GetComponent<Image>().sprite = shopManager.listSpriteItem[idItemShop];
                imgItemShop.GetComponent<Image>().raycastTarget = true;
                imgItemShop.GetComponent<Image>().SetNativeSize();
            }
        }
        else
        {
            switch (idItemShop)
            {
                case 0:
                    txtInforName.text = "Field";
                    txtInforProduct.text = "Crop plant";
                    break;
                case 1:
                    txtInforName.text = "Hencoop";
                    txtInforProduct.text = "Product: Egg";
                    break;
                case 2:
                    txtInforName.text = "Cowshed";
                    txtInforProduct.text = "Product: Milk";
                    break;
                case 3:
                    txtInforName.text = "Sheep-yard";
                    txtInforProduct.text = "Product: Wool";
                    break;
                case 4:
                    txtInforName.text = "Pigsty";
                    txtInforProduct.text = "Product: Pork";
                    break;
                case 5:
                    txtInforName.text = "Clown Ponds";
                    txtInforProduct.text = "Product: Fish";
                    break;
                case 6:
                    txtInforName.text = "Koi Ponds";
                    txtInforProduct.text = "Product: Fish";
                    break;
                case 7:
                    txtInforName.text = "Duckcoop";
                    txtInforProduct.text = "Product: Egg";
                    break;
                case 8:
                    txtInforName.text = "Rabbit Cage";
                    txtInforProduct.text = "Product: Rabbit";
                    break;
                case 9:
                    txtInforName.text = "Roatbarn";
                    txtInforProduct.text = "Product: Milk";
                    break;
                case 10:
                    txtInforName.text = "Chicken";
                    txtInforProduct.text = "Product: Egg";
                    break;
                case 11:
                    txtInforName.text = "Cow";
                    txtInforProduct.text = "Product: Milk";
                    break;
                case 12:
                    txtInforName.text = "Sheep";
                    txtInforProduct.text = "Product: Wool";
                    break;
                case 13:
                    txtInforName.text = "Pig";
                    txtInforProduct.text = "Product: Pork";
                    break;
                case 14:
                    txtInforName.text = "Clown Fish";
                    txtInforProduct.text = "Product: Fish";
                    break;
                case 15:
                    txtInforName.text = "Koi Fish";
                    txtInforProduct.text = "Product: Fish";
                    break;
                case 16:
                    txtInforName.text = "Duck";
                    txtInforProduct.text = "Product: Egg";
                    break;
                case 17:
                    txtInforName.text = "Rabbit";
                    txtInforProduct.text = "Product: Rabbit";
                    break;
                case 18:
                    txtInforName.text = "Roat";
                    txtInforProduct.text = "Product: Milk";
                    break;
                case 19:
                    txtInforName.text = "RiceMill";
                    txtInforProduct.text = "Product: Food Pet";
                    break;
                case 20:
                    txtInforName.text = "Four Machine";
                    txtInforProduct.text = "Product: Flour";
                    break;
                case 21:
                    txtInforName.text = "Milk Machine";
                    txtInforProduct.text = "Product: Scream";
                    break;
                case 22:
                    txtInforName.text = "Toaster";
                    txtInforProduct.text = "Product: Cake";
                    break;
                case 23:
                    txtInforName.text = "Candy Machine";
                    txtInforProduct.text = "Product: Candy";
                    break;
                case 24:
                    txtInforName.text = "Juice Machine";
                    txtInforProduct.text = "Product: Soda";
                    break;
                case 25:
                    txtInforName.text = "Freeze Machine";
                    txtInforProduct.text = "Product: Freeze Food";
                    break;
                case 26:
                    txtInforName.text = "Cennary Machine";
                    txtInforProduct.text = "Product: Cennary";
                    break;
                case 27:
                    txtInforName.text = "Dry Machine";
                    txtInforProduct.text = "Product: Dry Fruit";
                    break;
                case 28:
                    txtInforName.text = "Oil Machine";
                    txtInforProduct.text = "Product: Oil";
                    break;
                case 29:
                    txtInforName.text = "Beer Machine";
                    txtInforProduct.text = "Product: Beer";
                    break;
                case 30:
                    txtInforName.text = "Daisy";
                    txtInforProduct.text = "\"Best friends!\"";
                    break;
                case 31:
                    txtInforName.text = "Rose";
                    txtInforProduct.text = "\"Love is forever!\"";
                    break;
                case 32:
                    txtInforName.text = "Lavender";
                    txtInforProduct.text = "\"Lucky~ lucky~\"";
                    break;
                case 33:
                    txtInforName.text = "Tuberose";
                    txtInforProduct.text = "\"Perfect life!!!\"";
                    break;
                case 34:
                    txtInforName.text = "Poinsettia";
                    txtInforProduct.text = "\"Reunited, Happy\"";
                    break;
                case 35:
                    txtInforName.text = "Wildflowers";
                    txtInforProduct.text = "\"Stronger!!!\"";
                    break;
                case 36:
                    txtInforName.text = "Old Chair";
                    txtInforProduct.text = "\"1000 year old..\"";
                    break;
                case 37:
                    txtInforName.text = "Table";
                    txtInforProduct.text = "\"Import in China\"";
                    break;
                case 38:
                    txtInforName.text = "Small Bonsai";
                    txtInforProduct.text = "\"Very rick.\"";
                    break;
                case 39:
                    txtInforName.text = "Big Bonsai";
                    txtInforProduct.text = "\"Money, money!!.\"";
                    break;
                case 40:
                    txtInforName.text = "Mermaid";
                    txtInforProduct.text = "\"Under Sea\"";
                    break;
            }
            txtInforPrice.text = "Price: " + priceitemshop;
            txtInforLevel.text = "Level: " + levelopenitemshop;
            txtNumber.text = "(" + numberitemshop + "/" + numbermaxitemshop + ")";
            // Same lock test as in the Vietnamese branch; only the lock label's wording differs.
            if (levelManager.numberLevel < levelopenitemshop)
            {
                txtLock.gameObject.SetActive(true);
                txtLock.text = "Lock";
                imgItemShop.GetComponent<Image>().sprite = shopManager.listSpriteItemLock[idItemShop];
                imgItemShop.GetComponent<Image>().raycastTarget = false;
                imgItemShop.GetComponent<Image>().SetNativeSize();
            }
            else
            {
                txtLock.gameObject.SetActive(false);
                imgItemShop.GetComponent<Image>().sprite = shopManager.listSpriteItem[idItemShop];
                imgItemShop.GetComponent<Image>().raycastTarget = true;
                imgItemShop.GetComponent<Image>().SetNativeSize();
            }
        }
    }
    /// <summary>
    /// Unity calls this when the pointer is pressed over this object's collider. Only the press
    /// time is stored here.
    /// </summary>
    void OnMouseDown()
    {
        mouseTimer = Time.time;
    }
    /// <summary>
    /// Spawns a draggable copy only once the press has lasted more than 0.15 seconds. A press at
    /// 10.00 followed by a call at 10.20 passes, while a call at 10.10 does not. Before any press
    /// mouseTimer is 0, so the delay then only rules out the first 0.15 seconds of play. Because
    /// the record is re-read, a full entry (owned equal to max) spawns nothing.
    /// </summary>
    public void DragX()
    {
        if (Time.time - mouseTimer > 0.15f)
        {
            itemShopServices = new Core.Services.ItemShopServices();
            itemShop = itemShopServices.getItemShopById(idItemShop);
            if (!checkInstance && itemShop.NumberItemShop < itemShop.NumberMaxItemShop)
            {
                checkInstance = true;
                // The copy appears at this entry's x and y with no rotation and learns which item
                // it is through idItem. shopManager.BtnShop() is then called.
                GameObject instance = Instantiate(itemInstance, new Vector2(gameObject.transform.position.x, gameObject.transform.position.y), Quaternion.identity);
                instance.GetComponent<ItemInstance>().idItem = idItemShop;
                shopManager.BtnShop();
            }
        }
    }
    /// <summary>
    /// Buys one unit of this entry for the stable numbered idStable. All three conditions must
    /// hold: enough coins, an owned count below the maximum, and at least one owned in the shop
    /// record whose id equals idStable. So idStable also serves as an item-shop id here. If any
    /// condition fails, nothing is charged or saved, but the tutorial check below still runs.
    /// </summary>
    public void ClickX(int idStable)
    {
        itemShopServices = new Core.Services.ItemShopServices();
        itemShop = itemShopServices.getItemShopById(idItemShop);

        stableServices = new Core.Services.StableServices();
        if (
            coinManager.numberCoin >= itemShop.PriceItemShop
            &&
            itemShop.NumberItemShop < itemShop.NumberMaxItemShop
            &&
            itemShopServices.getItemShopById(idStable).NumberItemShop > 0
            )
        {
            coinManager.MinusCoin(0, itemShop.PriceItemShop);
            // The count is raised before the stable refresh and both saves, so each of them
            // receives the new total. Going from 2 to 3, for example, passes 3 to LoadPet and to
            // both save calls.
            itemShop.NumberItemShop ++;
            // The code looks up child idStable - 1 of shopManager.stable, so stable 1 is child 0
            // and stable 3 is child 2. The StableController sits on that child's first child.
            shopManager.stable.transform.GetChild(idStable - 1).GetChild(0).GetComponent<StableController>().LoadPet(itemShop.NumberItemShop);
            txtNumber.text = "(" + itemShop.NumberItemShop + "/" + itemShop.NumberMaxItemShop + ")";

            // Both records are written after the in-memory update. The stable is saved with the
            // new count as its last argument, and the middle argument 0 is passed as is.
            itemShopServices.SaveItemShopActive(idItemShop, itemShop.NumberItemShop, itemShop.NumberMaxItemShop);
            stableServices.SaveStableActived(idStable, 0, itemShop.NumberItemShop);
        }
        // Runs whether or not the purchase succeeded. At tutorial step 7, a click on any entry
        // moves to step 8, shows popup 3 and calls BtnShop. It then stores the new step under
        // "tutorialManageridStep" in PlayerPrefs, so the step survives a restart.
        if (Core.Model.Singleton<TutorialManager>.Instance.idStep == 7)
        {
            Core.Model.Singleton<TutorialManager>.Instance.idStep = 8;
            Core.Model.Singleton<TutorialManager>.Instance.ShowPopup(3);
            shopManager.BtnShop();
            PlayerPrefs.SetInt("tutorialManageridStep", Core.Model.Singleton<TutorialManager>.Instance.idStep);
        }
    }
}
