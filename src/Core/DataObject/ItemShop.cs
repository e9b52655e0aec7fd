using UnityEngine;

namespace Core.DataObject
{
    /// <summary>
    /// Plain data holder for a shop entry. The setters store values unchanged.
    /// </summary>
    public class ItemShop : MonoBehaviour
    {
        /// <summary>
        /// Id of type item which be bought in Item Shop
        /// </summary>
        private int idItemShop;
        public int IdItemShop
        {
            get { return idItemShop; }
            set { idItemShop = value; }
        }

        /// <summary>
        /// Price of item
        /// </summary>
        private int priceItemShop;
        public int PriceItemShop
        {
            get { return priceItemShop; }
            set { priceItemShop = value; }
        }

        /// <summary>
        /// Number item in the store currently
        /// </summary>
        private int numberItemShop;
        /// <summary>
        /// Nothing here keeps NumberItemShop at or below NumberMaxItemShop. Any limit must come
        /// from the code that sets them.
        /// </summary>
        public int NumberItemShop
        {
            get { return numberItemShop; }
            set { numberItemShop = value; }
        }

        /// <summary>
        /// Max number of item are sold
        /// </summary>
        private int numberMaxItemShop;
        public int NumberMaxItemShop
        {
            get { return numberMaxItemShop; }
            set { numberMaxItemShop = value; }
        }

        /// <summary>
        /// Stored as given. No level comparison happens in this class.
        /// </summary>
        private int levelOpenItemShop;
        public int LevelOpenItemShop
        {
            get { return levelOpenItemShop; }
            set { levelOpenItemShop = value; }
        }
    }
}
