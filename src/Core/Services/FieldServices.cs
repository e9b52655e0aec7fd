/*
 * Provides field plots by reading defaults from a bundled "fielddata" JSON asset and overlaying
 * per-field values kept in PlayerPrefs. Those keys are built from a variable prefix and the field
 * id. getFieldById copies any missing value from the JSON into PlayerPrefs on the first read, so
 * saved values win afterwards. getIdFieldActive lists the ids whose active flag is set, and the
 * two Save methods write plant/status and position keys for ids listed in the JSON, which later
 * getFieldById calls pick up. The asset is loaded and parsed again on each call.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Core.Logical;
using Core.Util;
using Core.DataObject;
using Core.ServiceLocal;

namespace Core.Services
{
    public class FieldServices:FieldLocal
    {
        public FieldServices()
        {

        }
        /// <summary>
        /// For the matching "field" entry, each of the six values is taken from PlayerPrefs if
        /// present; otherwise it is copied from the JSON into PlayerPrefs and returned. An
        /// unmatched id writes nothing and returns the default-constructed Field. With duplicate
        /// ids, the first matching entry's values stick because that entry seeds the keys.
        /// </summary>
        public override Field getFieldById(int id)
        {
            Field field = new Field();
            TextAsset fichero = Resources.Load("fielddata") as TextAsset;

            LitJson.JsonData data = LitJson.JsonMapper.ToObject(fichero.ToString());

            for (int aux = 0; aux < data["field"].Count; aux++)
            {
                if (Utils.GetInt(data["field"][aux]["idfield"].ToString()) == id)
                {
                    if (!PlayerPrefs.HasKey(GlobalData.FieldVariables.idfield + id + ""))
                    {
                        PlayerPrefs.SetInt(GlobalData.FieldVariables.idfield + id + "", Utils.GetInt(data["field"][aux]["idfield"].ToString()));
                        field.IdField = Utils.GetInt(data["field"][aux]["idfield"].ToString());
                    }
                    else
                    {
                        field.IdField = PlayerPrefs.GetInt(GlobalData.FieldVariables.idfield + id + "");
                    }

                    if (!PlayerPrefs.HasKey(GlobalData.FieldVariables.idstatusfield + id + ""))
                    {
                        PlayerPrefs.SetInt(GlobalData.FieldVariables.idstatusfield + id + "", Utils.GetInt(data["field"][aux]["idstatusfield"].ToString()));
                        field.IdStatusField = Utils.GetInt(data["field"][aux]["idstatusfield"].ToString());
                    }
                    else
                    {
                        field.IdStatusField = PlayerPrefs.GetInt(GlobalData.FieldVariables.idstatusfield + id + "");
                    }

                    if (!PlayerPrefs.HasKey(GlobalData.FieldVariables.posxfield + id + ""))
                    {
                        PlayerPrefs.SetFloat(GlobalData.FieldVariables.posxfield + id + "", Utils.GetFloat(data["field"][aux]["posxfield"].ToString()));
                        field.PosXField = Utils.GetFloat(data["field"][aux]["posxfield"].ToString());
                    }
                    else
                    {
                        field.PosXField = PlayerPrefs.GetFloat(GlobalData.FieldVariables.posxfield + id + "");
                    }

                    if (!PlayerPrefs.HasKey(GlobalData.FieldVariables.posyfield + id + ""))
                    {
                        PlayerPrefs.SetFloat(GlobalData.FieldVariables.posyfield + id + "", Utils.GetFloat(data["field"][aux]["posyfield"].ToString()));
                        field.PosYField = Utils.GetFloat(data["field"][aux]["posyfield"].ToString());
                    }
                    else
                    {
                        field.PosYField = PlayerPrefs.GetFloat(GlobalData.FieldVariables.posyfield + id + "");
                    }

                    if (!PlayerPrefs.HasKey(GlobalData.FieldVariables.idplant + id + ""))
                    {
                        PlayerPrefs.SetInt(GlobalData.FieldVariables.idplant + id + "", Utils.GetInt(data["field"][aux]["idplant"].ToString()));
                        field.IdPlant = Utils.GetInt(data["field"][aux]["idplant"].ToString());
                    }
                    else
                    {
                        field.IdPlant = PlayerPrefs.GetInt(GlobalData.FieldVariables.idplant + id + "");
                    }

                    // Like the other flags, activeplant is stored as text and parsed with
                    // Utils.IsBool on every read.
                    if (!PlayerPrefs.HasKey(GlobalData.FieldVariables.activeplant + id + ""))
                    {
                        PlayerPrefs.SetString(GlobalData.FieldVariables.activeplant + id + "", data["field"][aux]["activeplant"].ToString());
                        field.ActivePlant = Utils.IsBool(data["field"][aux]["activeplant"].ToString());
                    }
                    else
                    {
                        field.ActivePlant = Utils.IsBool(PlayerPrefs.GetString(GlobalData.FieldVariables.activeplant + id + ""));
                    }
                }
            }

            return field;
        }

        /// <summary>
        /// Returns, in JSON order, the ids of entries whose active flag is true, and returns an
        /// empty list if the array is empty. Unlike getFieldById, it never writes to PlayerPrefs:
        /// an entry with no saved key is judged by its JSON value alone.
        /// </summary>
        public override List<int> getIdFieldActive()
        {
            List<int> fieldactive = new List<int>();
            TextAsset fichero = Resources.Load("fielddata") as TextAsset;

            LitJson.JsonData data = LitJson.JsonMapper.ToObject(fichero.ToString());

            for (int aux = 0; aux < data["field"].Count; aux++)
            {
                // The key is built from the JSON idfield text rather than from an int argument.
                // None of the Save methods in this class write activefield keys.
                if (!PlayerPrefs.HasKey(GlobalData.FieldVariables.activefield + data["field"][aux]["idfield"].ToString()))
                {
                    if (Utils.IsBool(data["field"][aux]["activefield"].ToString()))
                    {
                        fieldactive.Add(Utils.GetInt(data["field"][aux]["idfield"].ToString()));
                    }
                }
                else
                {
                    // A saved flag overrides the JSON in both directions. A field marked inactive
                    // in the JSON but saved as true is listed, and a field marked active in the
                    // JSON but saved as false is not.
                    bool activefield = Utils.IsBool(PlayerPrefs.GetString(GlobalData.FieldVariables.activefield + data["field"][aux]["idfield"].ToString()));

                    if (activefield)
                    {
                        fieldactive.Add(Utils.GetInt(data["field"][aux]["idfield"].ToString()));
                    }
                }
            }

            return fieldactive;
        }

        /// <summary>
        /// Stores the plant id, status and plant-active flag for a listed field, leaving the
        /// idfield and position keys as they are. For example, SaveFieldActived(2, 1, 5, true)
        /// makes the next getFieldById(2) return IdStatusField 1 and IdPlant 5, with ActivePlant
        /// read from the stored "True".
        /// </summary>
        public void SaveFieldActived(int idField, int idStatusField, int idPlant, bool activePlant)
        {
            TextAsset fichero = Resources.Load("fielddata") as TextAsset;

            LitJson.JsonData data = LitJson.JsonMapper.ToObject(fichero.ToString());

            for (int aux = 0; aux < data["field"].Count; aux++)
            {
                // Matches on the first property of each entry by position, so the JSON must keep
                // idfield first for saves to land on the right field.
                if (Utils.GetInt(data["field"][aux][0].ToString()) == idField)
                {
                    PlayerPrefs.SetInt(GlobalData.FieldVariables.idplant + idField + "", idPlant);
                    PlayerPrefs.SetInt(GlobalData.FieldVariables.idstatusfield + idField + "", idStatusField);
                    PlayerPrefs.SetString(GlobalData.FieldVariables.activeplant + idField + "", activePlant.ToString());
                }
            }
        }
    
        /// <summary>
        /// Saves only the two position keys, and only when idField appears in the JSON; unlisted
        /// ids are silently ignored.
        /// </summary>
        public void SaveFieldPosition(int idField,float posX,float posY)
        {
            TextAsset fichero = Resources.Load("fielddata") as TextAsset;

            LitJson.JsonData data = LitJson.JsonMapper.ToObject(fichero.ToString());

            for (int aux = 0; aux < data["field"].Count; aux++)
            {
                if (Utils.GetInt(data["field"][aux][0].ToString()) == idField)
                {
                    PlayerPrefs.SetFloat(GlobalData.FieldVariables.posxfield + idField + "", posX);
                    PlayerPrefs.SetFloat(GlobalData.FieldVariables.posyfield + idField + "", posY);
                }
            }

        }
    }
}
