/*
 * Keeps each stable's state in PlayerPrefs, one key per field, built from a
 * GlobalData.StableVariables name and the stable id. getStableByID parses the bundled "stabledata"
 * JSON, finds the entry with the requested idstable, and for each field returns the stored
 * preference or, when the key is absent, stores and returns the JSON value. SaveStablePosition and
 * SaveStableActived overwrite two disjoint sets of those keys, each only for ids listed in the
 * JSON, and the next getStableByID returns the overwritten values instead of the JSON defaults.
 */
using System.Text;
using UnityEngine;
using Core.Logical;
using Core.Util;
using Core.DataObject;
using Core.ServiceLocal;
using LitJson;
namespace Core.Services
{
    /// <summary>
    /// Stables follow the same pattern: id, active flag, position, status and pet count are seeded
    /// from "stabledata" on first read and kept in PlayerPrefs afterwards.
    /// </summary>
    public class StableServices: StableLocal
    {
        public StableServices()
        {

        }
        /// <summary>
        /// Returns the saved state of one stable, writing any missing PlayerPrefs value from the
        /// JSON default. An id not in the JSON gives a default Stable and writes nothing.
        /// </summary>
        public override Stable getStableByID(int id)
        {
            Stable stable = new Stable();
            // The resource is loaded and parsed again on every call; with no TextAsset named
            // stabledata, fichero is null and the ToString call below throws
            // NullReferenceException.
            TextAsset fichero = Resources.Load("stabledata") as TextAsset;

            // A TextAsset's ToString gives its text; JsonMapper.ToObject turns it into a JsonData
            // tree, indexed here by the key "stable" and then by position in that array.
            LitJson.JsonData data = LitJson.JsonMapper.ToObject(fichero.ToString());

            // Every entry is scanned with no early exit; a second entry with the same id would
            // find all keys already written and set the same stored values again.
            for (int aux = 0; aux < data["stable"].Count; aux++)
            {
                if (Utils.GetInt(data["stable"][aux]["idstable"].ToString()) == id)
                {
                    // Each field follows the same rule: an absent key means this stable was never
                    // read or saved, so the JSON value is written and used; a present key always
                    // wins over the JSON.
                    if (!PlayerPrefs.HasKey(GlobalData.StableVariables.idstable + id + ""))
                    {
                        PlayerPrefs.SetInt(GlobalData.StableVariables.idstable + id + "", Utils.GetInt(data["stable"][aux]["idstable"].ToString()));
                        // Both branches give id: the matched entry's idstable equals it, and
                        // SaveStablePosition stores idStable itself under the same key.
                        stable.IdStable = Utils.GetInt(data["stable"][aux]["idstable"].ToString());
                    }
                    else
                    {
                        stable.IdStable = PlayerPrefs.GetInt(GlobalData.StableVariables.idstable + id + "");
                    }

                    // PlayerPrefs has no bool, so the flag is kept as text: first the JSON text as
                    // written, later bool.ToString output such as "True" from SaveStablePosition,
                    // both read back through Utils.IsBool.
                    if (!PlayerPrefs.HasKey(GlobalData.StableVariables.activestable + id + ""))
                    {
                        PlayerPrefs.SetString(GlobalData.StableVariables.activestable + id + "", data["stable"][aux]["activestable"].ToString());
                        stable.ActiveStable = Utils.IsBool(data["stable"][aux]["activestable"].ToString());
                    }
                    else
                    {
                        stable.ActiveStable = Utils.IsBool(PlayerPrefs.GetString(GlobalData.StableVariables.activestable + id + ""));
                    }

                    if (!PlayerPrefs.HasKey(GlobalData.StableVariables.posxstable + id + ""))
                    {
                        PlayerPrefs.SetFloat(GlobalData.StableVariables.posxstable + id + "", Utils.GetFloat(data["stable"][aux]["posxstable"].ToString()));
                        stable.PosXStable = Utils.GetFloat(data["stable"][aux]["posxstable"].ToString());
                    }
                    else
                    {
                        stable.PosXStable = PlayerPrefs.GetFloat(GlobalData.StableVariables.posxstable + id + "");
                    }

                    if (!PlayerPrefs.HasKey(GlobalData.StableVariables.posystable + id + ""))
                    {
                        PlayerPrefs.SetFloat(GlobalData.StableVariables.posystable + id + "", Utils.GetFloat(data["stable"][aux]["posystable"].ToString()));
                        stable.PosYStable = Utils.GetFloat(data["stable"][aux]["posystable"].ToString());
                    }
                    else
                    {
                        stable.PosYStable = PlayerPrefs.GetFloat(GlobalData.StableVariables.posystable + id + "");
                    }

                    // Status and pet count stay at their JSON values until SaveStableActived
                    // stores them; saving a position never writes these keys.
                    if (!PlayerPrefs.HasKey(GlobalData.StableVariables.idstatusstable + id + ""))
                    {
                        PlayerPrefs.SetInt(GlobalData.StableVariables.idstatusstable + id + "", Utils.GetInt(data["stable"][aux]["idstatusstable"].ToString()));
                        stable.IdStatusStable = Utils.GetInt(data["stable"][aux]["idstatusstable"].ToString());
                    }
                    else
                    {
                        stable.IdStatusStable = PlayerPrefs.GetInt(GlobalData.StableVariables.idstatusstable + id + "");
                    }

                    if (!PlayerPrefs.HasKey(GlobalData.StableVariables.numberpet + id + ""))
                    {
                        PlayerPrefs.SetInt(GlobalData.StableVariables.numberpet + id + "", Utils.GetInt(data["stable"][aux]["numberpet"].ToString()));
                        stable.NumberPet = Utils.GetInt(data["stable"][aux]["numberpet"].ToString());
                    }
                    else
                    {
                        stable.NumberPet = PlayerPrefs.GetInt(GlobalData.StableVariables.numberpet + id + "");
                    }
                }
            }

            return stable;
        }

        /// <summary>
        /// Saves the id, active flag and position of a stable listed in the JSON. Status and pet
        /// count are left unchanged.
        /// </summary>
        public void SaveStablePosition(int idStable, bool activeStable, float posX, float posY)
        {
            // The JSON is loaded only to confirm that idStable is listed; an unlisted id writes
            // nothing.
            TextAsset fichero = Resources.Load("stabledata") as TextAsset;

            LitJson.JsonData data = LitJson.JsonMapper.ToObject(fichero.ToString());

            for (int aux = 0; aux < data["stable"].Count; aux++)
            {
                // Relies on idstable being the first member of each JSON entry.
                if (Utils.GetInt(data["stable"][aux][0].ToString()) == idStable)
                {
                    // All four keys are written, so later reads take them from PlayerPrefs, while
                    // status and pet count are still seeded from the JSON if never saved.
                    PlayerPrefs.SetInt(GlobalData.StableVariables.idstable + idStable + "", idStable);
                    PlayerPrefs.SetString(GlobalData.StableVariables.activestable + idStable + "", activeStable.ToString());
                    PlayerPrefs.SetFloat(GlobalData.StableVariables.posxstable + idStable + "", posX);
                    PlayerPrefs.SetFloat(GlobalData.StableVariables.posystable + idStable + "", posY);
                }
            }
        }

        /// <summary>
        /// Saves the status and pet count of a stable listed in the JSON. Position and active flag
        /// are left unchanged.
        /// </summary>
        public void SaveStableActived(int idStable, int idStatusStable, int numberPet)
        {
            // Same load and scan as SaveStablePosition: an id absent from the JSON leaves both
            // keys untouched.
            TextAsset fichero = Resources.Load("stabledata") as TextAsset;

            LitJson.JsonData data = LitJson.JsonMapper.ToObject(fichero.ToString());

            for (int aux = 0; aux < data["stable"].Count; aux++)
            {
                // Matches by each entry's first member, as SaveStablePosition does, not by the
                // idstable key that getStableByID reads.
                if (Utils.GetInt(data["stable"][aux][0].ToString()) == idStable)
                {
                    PlayerPrefs.SetInt(GlobalData.StableVariables.idstatusstable + idStable + "", idStatusStable);
                    PlayerPrefs.SetInt(GlobalData.StableVariables.numberpet + idStable + "", numberPet);
                }
            }
        }
    }
}
