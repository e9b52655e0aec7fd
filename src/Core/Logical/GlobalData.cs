/*
 * Groups the key prefixes by kind of object: decorations, fields, shop items, machines and
 * stables. Every prefix is a public const string equal to its constant's name, so it is fixed at
 * compile time. The nested static classes cannot be instantiated.
 */
namespace Core.Logical
{
    /// <summary>
    /// PlayerPrefs key prefixes of the services; each key is a prefix followed by the object id.
    /// </summary>
    public class GlobalData
    {
        public static class DecorationVariables
        {
            public const string iddecoration = "iddecoration";
            public const string activedecoration = "activedecoration";
            public const string posxdecoration = "posxdecoration";
            public const string posydecoration = "posydecoration";
        }

        /// <summary>
        /// A field has keys for itself, its status, its position and activation, and for what grows
        /// on it, idplant and activeplant.
        /// </summary>
        public static class FieldVariables
        {
            public const string idfield = "idfield";
            public const string idstatusfield = "idstatusfield";
            public const string posxfield = "posxfield";
            public const string posyfield = "posyfield";
            public const string idplant = "idplant";
            public const string activeplant = "activeplant";
            public const string activefield = "activefield";
        }

        /// <summary>
        /// A shop item keeps a current count and a maximum count.
        /// </summary>
        public static class ItemShopVariables
        {
            public const string numberitemshop = "numberitemshop";
            public const string numbermaxitemshop = "numbermaxitemshop";
        }

        /// <summary>
        /// Alongside position and status, a machine keeps idfood.
        /// </summary>
        public static class MachineVariables
        {
            public const string idmachine = "idmachine";
            public const string activemachine = "activemachine";
            public const string posxmachine = "posxmachine";
            public const string posymachine = "posymachine";
            public const string idstatusmachine = "idstatusmachine";
            public const string idfood = "idfood";
        }

        /// <summary>
        /// Alongside position and status, a stable keeps numberpet, its pet count.
        /// </summary>
        public static class StableVariables
        {
            public const string idstable = "idstable";
            public const string activestable = "activestable";
            public const string posxstable = "posxstable";
            public const string posystable = "posystable";
            public const string idstatusstable = "idstatusstable";
            public const string numberpet = "numberpet";
        }
    }
}
