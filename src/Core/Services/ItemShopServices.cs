/*
 * Builds ItemShop records from the bundled "itemshopdata" JSON asset. The item count and maximum
 * count per item are kept in PlayerPrefs, while id, price and unlock level always come straight
 * from the JSON. SaveItemShopActive overwrites the two stored counts, which getItemShopById then
 * returns.
 */
using UnityEngine;
using Core.Logical;
using Core.Util;
using Core.DataObject;
using Core.ServiceLocal;

namespace Core.Services
{
    public class ItemShopServices: ItemShopLocal
    {
        public ItemShopServices()
        {

        }
        /// <summary>
        /// An unknown id returns the default-constructed ItemShop and writes nothing to
        /// PlayerPrefs.
        /// </summary>
        public override ItemShop getItemShopById(int id)
        {
            ItemShop itemshop = new ItemShop();

            TextAsset fichero = Resources.Load("itemshopdata") as TextAsset;

            LitJson.JsonData data = LitJson.JsonMapper.ToObject(fichero.ToString());

            for (int aux = 0; aux < data["itemshop"].Count; aux++)
            {
                if (Utils.GetInt(data["itemshop"][aux]["iditemshop"].ToString()) == id)
                {

					// These three values are never stored in PlayerPrefs, so changes to the JSON
					// take effect for them on the next call.
					itemshop.IdItemShop = Utils.GetInt(data ["itemshop"] [aux] ["iditemshop"].ToString ());
					itemshop.PriceItemShop = Utils.GetInt(data ["itemshop"] [aux] ["priceitemshop"].ToString ());
					itemshop.LevelOpenItemShop=Utils.GetInt(data ["itemshop"] [aux] ["levelopenitemshop"].ToString ()); 

                    // On the first read for an id, the JSON count seeds PlayerPrefs; after that
                    // the saved count is returned. For example, a JSON count of 0 that was later
                    // saved as 3 reads back as 3.
                    if (!PlayerPrefs.HasKey(GlobalData.ItemShopVariables.numberitemshop + id + ""))
                    {
                        PlayerPrefs.SetInt(GlobalData.ItemShopVariables.numberitemshop + id + "", Utils.GetInt(data["itemshop"][aux]["numberitemshop"].ToString()));
                        itemshop.NumberItemShop = Utils.GetInt(data["itemshop"][aux]["numberitemshop"].ToString());
                    }
                    else
                    {
                        itemshop.NumberItemShop = PlayerPrefs.GetInt(GlobalData.ItemShopVariables.numberitemshop + id + "");
                    }

                    if (!PlayerPrefs.HasKey(GlobalData.ItemShopVariables.numbermaxitemshop + id + ""))
                    {
                        PlayerPrefs.SetInt(GlobalData.ItemShopVariables.numbermaxitemshop + id + "", Utils.GetInt(data["itemshop"][aux]["numbermaxitemshop"].ToString()));
                        itemshop.NumberMaxItemShop = Utils.GetInt(data["itemshop"][aux]["numbermaxitemshop"].ToString());
                    }
                    else
                    {
                        itemshop.NumberMaxItemShop = PlayerPrefs.GetInt(GlobalData.ItemShopVariables.numbermaxitemshop + id + "");
                    }
                }
            }

            return itemshop;
        }

		/// <summary>
		/// Writes both counts for an id listed in the JSON, matching on each entry's first property
		/// by position. Nothing ties numberItem to numberItemMax.
		/// </summary>
		public void SaveItemShopActive(int id,int numberItem,int numberItemMax)
        {
            TextAsset fichero = Resources.Load("itemshopdata") as TextAsset;

            LitJson.JsonData data = LitJson.JsonMapper.ToObject(fichero.ToString());

            for (int aux = 0; aux < data["itemshop"].Count; aux++)
            {
                if (Utils.GetInt(data["itemshop"][aux][0].ToString()) == id)
                {
					PlayerPrefs.SetInt(GlobalData.ItemShopVariables.numberitemshop + id + "", numberItem);
					PlayerPrefs.SetInt(GlobalData.ItemShopVariables.numbermaxitemshop + id + "", numberItemMax);
                }
            }
        }
    }
}
