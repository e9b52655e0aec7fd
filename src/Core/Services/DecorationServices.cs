/*
 * Builds a Decoration record for one id by reading a bundled JSON asset of defaults and overlaying
 * per-id values saved in PlayerPrefs. It also stores changed position and active state back to
 * PlayerPrefs. The first getDecorationByID call for an id copies each missing value from the JSON
 * into PlayerPrefs, so later reads return the saved values instead of the JSON ones.
 * SaveDecorationPosition writes those same keys, which is how its values reach later
 * getDecorationByID calls.
 */
using System.Text;
using UnityEngine;
using Core.Logical;
using Core.Util;
using Core.DataObject;
using Core.ServiceLocal;

namespace Core.Services
{
    public class DecorationServices:DecorationLocal
    {
        public DecorationServices()
        {

        }
        /// <summary>
        /// Scans every entry of the "decoration" array. On a match, each of the four values comes
        /// from PlayerPrefs if its key exists; otherwise the JSON value is copied into PlayerPrefs
        /// and returned. If no entry matches, nothing is written and the freshly constructed
        /// Decoration is returned as it is.
        /// </summary>
        public override Decoration getDecorationByID(int id)
        {
            Decoration decoration = new Decoration();

            // The JSON asset is loaded and parsed again on every call. The "as" cast gives null if
            // the asset is missing, and the parse below then throws.
            TextAsset fichero = Resources.Load("decorationdata") as TextAsset;

            LitJson.JsonData data = LitJson.JsonMapper.ToObject(fichero.ToString());

            for (int aux = 0; aux < data["decoration"].Count; aux++)
            {
                // If two entries share an id, the first one seeds the keys and the second finds
                // them present, so the first entry's values are the ones returned.
                if (Utils.GetInt(data["decoration"][aux]["iddecoration"].ToString()) == id)
                {
                    // Each key is the variable prefix followed by the id as text, so id 7 gives
                    // the prefix plus "7" and each decoration gets its own set of four keys.
                    if (!PlayerPrefs.HasKey(GlobalData.DecorationVariables.iddecoration + id + ""))
                    {
                        PlayerPrefs.SetInt(GlobalData.DecorationVariables.iddecoration + id + "", Utils.GetInt(data["decoration"][aux]["iddecoration"].ToString()));
                        decoration.IdDecoration = Utils.GetInt(data["decoration"][aux]["iddecoration"].ToString());
                    }
                    else
                    {
                        decoration.IdDecoration = PlayerPrefs.GetInt(GlobalData.DecorationVariables.iddecoration + id + "");
                    }

                    if (!PlayerPrefs.HasKey(GlobalData.DecorationVariables.activedecoration + id + ""))
                    {
                        // The active flag is stored as the raw JSON text and converted with
                        // Utils.IsBool on each read, both here and in the else branch.
                        PlayerPrefs.SetString(GlobalData.DecorationVariables.activedecoration + id + "", data["decoration"][aux]["activedecoration"].ToString());
                        decoration.ActiveDecoration = Utils.IsBool(data["decoration"][aux]["activedecoration"].ToString());
                    }
                    else
                    {
                        decoration.ActiveDecoration = Utils.IsBool(PlayerPrefs.GetString(GlobalData.DecorationVariables.activedecoration + id + ""));
                    }

                    if (!PlayerPrefs.HasKey(GlobalData.DecorationVariables.posxdecoration + id + ""))
                    {
                        PlayerPrefs.SetFloat(GlobalData.DecorationVariables.posxdecoration + id + "", Utils.GetFloat(data["decoration"][aux]["posxdecoration"].ToString()));
                        decoration.PosXDecoration = Utils.GetFloat(data["decoration"][aux]["posxdecoration"].ToString());
                    }
                    else
                    {
                        decoration.PosXDecoration = PlayerPrefs.GetFloat(GlobalData.DecorationVariables.posxdecoration + id + "");
                    }

                    if (!PlayerPrefs.HasKey(GlobalData.DecorationVariables.posydecoration + id + ""))
                    {
                        PlayerPrefs.SetFloat(GlobalData.DecorationVariables.posydecoration + id + "", Utils.GetFloat(data["decoration"][aux]["posydecoration"].ToString()));
                        decoration.PosYDecoration = Utils.GetFloat(data["decoration"][aux]["posydecoration"].ToString());
                    }
                    else
                    {
                        decoration.PosYDecoration = PlayerPrefs.GetFloat(GlobalData.DecorationVariables.posydecoration + id + "");
                    }
                }
            }

            return decoration;
        }

        /// <summary>
        /// Writes all four keys only when idDecoration appears in the JSON; an unlisted id saves
        /// nothing. For example, after SaveDecorationPosition(3, true, 1.5f, -2f),
        /// getDecorationByID(3) returns PosX 1.5 and PosY -2 from PlayerPrefs instead of the JSON
        /// defaults.
        /// </summary>
        public void SaveDecorationPosition(int idDecoration,bool activeDecoration,float posX,float posY)
        {
            TextAsset fichero = Resources.Load("decorationdata") as TextAsset;

            LitJson.JsonData data = LitJson.JsonMapper.ToObject(fichero.ToString());

            for (int aux = 0; aux < data["decoration"].Count; aux++)
            {
                // Matches on the entry's first property by position ([0]), not by the
                // "iddecoration" name that getDecorationByID uses, so the two agree only while
                // that property comes first in each entry.
                if (Utils.GetInt(data["decoration"][aux][0].ToString()) == idDecoration)
                {
                    PlayerPrefs.SetInt(GlobalData.DecorationVariables.iddecoration + idDecoration + "", idDecoration);
                    // activeDecoration.ToString() produces "True" or "False", which
                    // getDecorationByID later reads back through Utils.IsBool.
                    PlayerPrefs.SetString(GlobalData.DecorationVariables.activedecoration + idDecoration + "", activeDecoration.ToString());
                    PlayerPrefs.SetFloat(GlobalData.DecorationVariables.posxdecoration + idDecoration + "", posX);
                    PlayerPrefs.SetFloat(GlobalData.DecorationVariables.posydecoration + idDecoration + "", posY);
                }
            }
        }
    }
}
