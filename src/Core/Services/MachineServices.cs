/*
 * Builds Machine records from the bundled "machinedata" JSON asset, overlaying per-machine values
 * saved in PlayerPrefs under keys made of a variable prefix and the machine id. getMachineByID
 * copies each missing value from the JSON into PlayerPrefs the first time, so later reads return
 * the stored values. SaveMachinePosition updates the id, active flag and position keys, and
 * SaveMachineActived updates the status and food keys, each only for ids found in the JSON. The
 * next getMachineByID call reflects those writes.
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
    public class MachineServices: MachineLocal
    {
        public MachineServices()
        {

        }
        /// <summary>
        /// Every value of a matching "machine" entry follows the same rule: read the stored key if
        /// present, otherwise store and return the JSON value. No match leaves PlayerPrefs
        /// untouched and returns the default-constructed Machine. Duplicate ids yield the first
        /// entry's values, because that entry seeds the keys first.
        /// </summary>
        public override Machine getMachineByID(int id)
        {
            Machine machine = new Machine();
            TextAsset fichero = Resources.Load("machinedata") as TextAsset;

            LitJson.JsonData data = LitJson.JsonMapper.ToObject(fichero.ToString());

            for (int aux = 0; aux < data["machine"].Count; aux++)
            {
                if (Utils.GetInt(data["machine"][aux]["idmachine"].ToString()) == id)
                {
                    // This class writes the key prefix + id only with that same id, so IdMachine
                    // equals the requested id once a match is found.
                    if (!PlayerPrefs.HasKey(GlobalData.MachineVariables.idmachine + id + ""))
                    {
                        PlayerPrefs.SetInt(GlobalData.MachineVariables.idmachine + id + "", Utils.GetInt(data["machine"][aux]["idmachine"].ToString()));
                        machine.IdMachine = Utils.GetInt(data["machine"][aux]["idmachine"].ToString());
                    }
                    else
                    {
                        machine.IdMachine = PlayerPrefs.GetInt(GlobalData.MachineVariables.idmachine + id + "");
                    }

                    if (!PlayerPrefs.HasKey(GlobalData.MachineVariables.activemachine + id + ""))
                    {
                        // The active flag is kept as text and turned into a bool by Utils.IsBool
                        // on each read.
                        PlayerPrefs.SetString(GlobalData.MachineVariables.activemachine + id + "", data["machine"][aux]["activemachine"].ToString());
                        machine.ActiveMachine = Utils.IsBool(data["machine"][aux]["activemachine"].ToString());
                    }
                    else
                    {
                        machine.ActiveMachine = Utils.IsBool(PlayerPrefs.GetString(GlobalData.MachineVariables.activemachine + id + ""));
                    }

                    if (!PlayerPrefs.HasKey(GlobalData.MachineVariables.posxmachine + id + ""))
                    {
                        PlayerPrefs.SetFloat(GlobalData.MachineVariables.posxmachine + id + "", Utils.GetFloat(data["machine"][aux]["posxmachine"].ToString()));
                        machine.PosXMachine = Utils.GetFloat(data["machine"][aux]["posxmachine"].ToString());
                    }
                    else
                    {
                        machine.PosXMachine = PlayerPrefs.GetFloat(GlobalData.MachineVariables.posxmachine + id + "");
                    }

                    if (!PlayerPrefs.HasKey(GlobalData.MachineVariables.posymachine + id + ""))
                    {
                        PlayerPrefs.SetFloat(GlobalData.MachineVariables.posymachine + id + "", Utils.GetFloat(data["machine"][aux]["posymachine"].ToString()));
                        machine.PosYMachine = Utils.GetFloat(data["machine"][aux]["posymachine"].ToString());
                    }
                    else
                    {
                        machine.PosYMachine = PlayerPrefs.GetFloat(GlobalData.MachineVariables.posymachine + id + "");
                    }

                    
                    // Status is one of the two values that SaveMachineActived can change, so this
                    // read returns whatever that method last stored.
                    if (!PlayerPrefs.HasKey(GlobalData.MachineVariables.idstatusmachine + id + ""))
                    {
                        PlayerPrefs.SetInt(GlobalData.MachineVariables.idstatusmachine + id + "", Utils.GetInt(data["machine"][aux]["idstatusmachine"].ToString()));
                        machine.IdStatusMachine = Utils.GetInt(data["machine"][aux]["idstatusmachine"].ToString());
                    }
                    else
                    {
                        machine.IdStatusMachine = PlayerPrefs.GetInt(GlobalData.MachineVariables.idstatusmachine + id + "");
                    }

                    if (!PlayerPrefs.HasKey(GlobalData.MachineVariables.idstatusmachine + id + ""))
                    {
                        PlayerPrefs.SetInt(GlobalData.MachineVariables.idstatusmachine + id + "", Utils.GetInt(data["machine"][aux]["idstatusmachine"].ToString()));
                        machine.IdStatusMachine = Utils.GetInt(data["machine"][aux]["idstatusmachine"].ToString());
                    }
                    else
                    {
                        machine.IdStatusMachine = PlayerPrefs.GetInt(GlobalData.MachineVariables.idstatusmachine + id + "");
                    }

                    // The idfood key is also written by SaveMachineActived from its idFood
                    // argument, so this value holds whatever that caller passes.
                    if (!PlayerPrefs.HasKey(GlobalData.MachineVariables.idfood + id + ""))
                    {
                        PlayerPrefs.SetInt(GlobalData.MachineVariables.idfood + id + "", Utils.GetInt(data["machine"][aux]["idfood"].ToString()));
                        machine.IdFood = Utils.GetInt(data["machine"][aux]["idfood"].ToString());
                    }
                    else
                    {
                        machine.IdFood = PlayerPrefs.GetInt(GlobalData.MachineVariables.idfood + id + "");
                    }
                }
            }

            return machine;
        }

        /// <summary>
        /// Writes the id, active flag and position for a machine listed in the JSON, leaving status
        /// and food untouched. For example, SaveMachinePosition(4, true, 2f, 3f) makes
        /// getMachineByID(4) return PosXMachine 2 and PosYMachine 3.
        /// </summary>
        public void SaveMachinePosition(int idMachine,bool activeMachine, float posX,float posY)
        {
            TextAsset fichero = Resources.Load("machinedata") as TextAsset;

            LitJson.JsonData data = LitJson.JsonMapper.ToObject(fichero.ToString());

            for (int aux = 0; aux < data["machine"].Count; aux++)
            {
                // Matches on each entry's first property by position rather than by the
                // "idmachine" name, so the two agree only while idmachine is listed first.
                if (Utils.GetInt(data["machine"][aux][0].ToString()) == idMachine)
                {
                    PlayerPrefs.SetInt(GlobalData.MachineVariables.idmachine + idMachine + "", idMachine);
                    PlayerPrefs.SetString(GlobalData.MachineVariables.activemachine + idMachine + "",activeMachine.ToString());
                    PlayerPrefs.SetFloat(GlobalData.MachineVariables.posxmachine + idMachine + "", posX);
                    PlayerPrefs.SetFloat(GlobalData.MachineVariables.posymachine + idMachine + "", posY);
                }
            }
        }
    
        /// <summary>
        /// Saves the status and food id of a machine listed in the JSON. Position and active flag are
        /// left unchanged.
        /// </summary>
        public void SaveMachineActived(int idMachine, int idStatusMachine,int idFood)
        {
            TextAsset fichero = Resources.Load("machinedata") as TextAsset;

            LitJson.JsonData data = LitJson.JsonMapper.ToObject(fichero.ToString());

            for (int aux = 0; aux < data["machine"].Count; aux++)
            {
                // Uses the same positional match as SaveMachinePosition; an id absent from the
                // JSON leaves PlayerPrefs unchanged.
                if (Utils.GetInt(data["machine"][aux][0].ToString()) == idMachine)
                {
                    PlayerPrefs.SetInt(GlobalData.MachineVariables.idstatusmachine + idMachine + "", idStatusMachine);
                    PlayerPrefs.SetInt(GlobalData.MachineVariables.idfood + idMachine + "", idFood);
                }
            }

        }
    }
}
