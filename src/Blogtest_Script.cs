/*
 * Keeps the player's progress as one JSON line in newjson.txt under
 * Application.persistentDataPath. LoadStart reads that line, or writes a default one when the file
 * is missing or empty, and copies it into GameManager.manager.loadSaveData and
 * GameManager.manager.XY. SaveData and OnApplicationQuit go the other way: they pack the current
 * GameManager state into a record and overwrite the file. jsonList is the staging list for all
 * three, and only its first entry is ever read back.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Blogtest_Script : MonoBehaviour
{
    
    /// <summary>
    /// One save record. JsonUtility matches JSON keys to these public field names, so renaming a
    /// field makes existing saves load that field as 0.
    /// </summary>
    private class testJson
    {
        public int Joint;
        public int LJFLevel;
        public int BHZLevel;
        public int ZLPLevel;
        public int ZYZCLevel;
        public float SettingMainAduio;
        public float SettingLevelAduio;
        public int LevelID;
        public int currentMaxID;
        public int XY;
        /// <summary>
        /// Arguments are positional and every call site relies on this order; MainAudio fills
        /// SettingMainAduio and LevelAudio fills SettingLevelAduio.
        /// </summary>
        public testJson(int newJoint, int LJF, int BHZ, int ZLP, int ZYZC, float MainAudio, float LevelAudio, int ID, int currentMaxId,int xy)
        {
            Joint = newJoint;
            LJFLevel = LJF;
            BHZLevel = BHZ;
            ZLPLevel = ZLP;
            ZYZCLevel = ZYZC;
            SettingLevelAduio = LevelAudio;
            SettingMainAduio = MainAudio;
            LevelID = ID;
            currentMaxID = currentMaxId;
            XY = xy;
        }
    }
    /// <summary>
    /// Staging list between GameManager state and the file; each entry becomes one line when
    /// written.
    /// </summary>
    private List<testJson> jsonList = new List<testJson>();
    public Text text;
    public void LoadStart()

    {

        // The same path is rebuilt in every read and write below, so changing the file name means
        // changing all of them.
        FileInfo jsonFile = new FileInfo(Application.persistentDataPath + "/newjson.txt");
        Debug.Log(Application.persistentDataPath);
        // First run, or an empty save: defaults are level 1 everywhere, volumes at 0.5 and no
        // joints, and they are written to disk at once.
        if (!jsonFile.Exists || jsonFile.Length == 0)
        {
            jsonList.Add(new testJson(0, 1, 1, 1, 1, 0.5f, 0.5f, 1,1,0));

            LoadSaveData myLoadSaveData = new LoadSaveData();
            myLoadSaveData.Joint = jsonList[0].Joint;
            myLoadSaveData.LJFLevel = jsonList[0].LJFLevel;
            myLoadSaveData.BHZLevel = jsonList[0].BHZLevel;
            myLoadSaveData.ZLPLevel = jsonList[0].ZLPLevel;
            myLoadSaveData.ZYZCLevel = jsonList[0].ZYZCLevel;
            myLoadSaveData.SettingMainAduio = jsonList[0].SettingMainAduio;
            // The record's level-audio field feeds LoadSaveData.SettingGameAudio, and saving maps
            // it back the same way.
            myLoadSaveData.SettingGameAudio = jsonList[0].SettingLevelAduio;
            myLoadSaveData.LevelID = jsonList[0].LevelID;
            myLoadSaveData.CurrentMaxID = jsonList[0].currentMaxID;
            GameManager.manager.XY = jsonList[0].XY;
            GameManager.manager.loadSaveData = myLoadSaveData;

            StreamWriter sw;

            //获取文件路径
            sw = new StreamWriter(Application.persistentDataPath + "/newjson.txt", false, Encoding.UTF8);

            // The writer was opened with append set to false, so these lines replace the file's
            // contents, one JSON object per line.
            for (int i = 0; i < jsonList.Count; i++)
            {
                sw.WriteLine(JsonUtility.ToJson(jsonList[i]));
            }
            sw.Close();

            Debug.Log("沙雕+  没有");
        }
        else
        {
            using StreamReader sr = new StreamReader(Application.persistentDataPath + "/newjson.txt");
       
            string readStr = string.Empty;

          
            // Every line of the file is parsed as a record, but only the first one is used below.
            while ((readStr = sr.ReadLine()) != null)
            {
            
                jsonList.Add(JsonUtility.FromJson<testJson>(readStr));
 
            }

            LoadSaveData myLoadSaveData = new LoadSaveData();
            myLoadSaveData.Joint = jsonList[0].Joint;
            myLoadSaveData.LJFLevel = jsonList[0].LJFLevel;
            myLoadSaveData.BHZLevel = jsonList[0].BHZLevel;
            myLoadSaveData.ZLPLevel = jsonList[0].ZLPLevel;
            myLoadSaveData.ZYZCLevel = jsonList[0].ZYZCLevel;
            myLoadSaveData.SettingMainAduio = jsonList[0].SettingMainAduio;
            myLoadSaveData.SettingGameAudio = jsonList[0].SettingLevelAduio;
            myLoadSaveData.LevelID = jsonList[0].LevelID;
            myLoadSaveData.CurrentMaxID = jsonList[0].currentMaxID;
            GameManager.manager.XY = jsonList[0].XY;
            // A zero maximum is raised to the current level: LevelID 4 with CurrentMaxID 0 becomes
            // CurrentMaxID 4.
            if (jsonList[0].currentMaxID == 0)
            {
                Debug.LogError("找不到数据" + myLoadSaveData.LevelID);
                myLoadSaveData.CurrentMaxID = myLoadSaveData.LevelID;
            }
            // A LevelID of 0 is treated as an unusable save, and everything, including the
            // CurrentMaxID fix above, is replaced with the defaults. Nothing is written here, so
            // the file keeps the old line until the next save.
            if (jsonList[0].LevelID == 0)
            {
                jsonList.Clear();
                jsonList.Add(new testJson(0, 1, 1, 1, 1, 0.5f, 0.5f, 1, 1, 0));
                myLoadSaveData= new LoadSaveData();
                myLoadSaveData.Joint = jsonList[0].Joint;
                myLoadSaveData.LJFLevel = jsonList[0].LJFLevel;
                myLoadSaveData.BHZLevel = jsonList[0].BHZLevel;
                myLoadSaveData.ZLPLevel = jsonList[0].ZLPLevel;
                myLoadSaveData.ZYZCLevel = jsonList[0].ZYZCLevel;
                myLoadSaveData.SettingMainAduio = jsonList[0].SettingMainAduio;
                myLoadSaveData.SettingGameAudio = jsonList[0].SettingLevelAduio;
                myLoadSaveData.LevelID = jsonList[0].LevelID;
                myLoadSaveData.CurrentMaxID = jsonList[0].currentMaxID;
                GameManager.manager.XY = jsonList[0].XY;
            }
            // Assigned only after both checks, so GameManager never receives the uncorrected
            // record.
            GameManager.manager.loadSaveData = myLoadSaveData;
            sr.Close();

        }
    }

    /// <summary>
    /// Unity calls this on quit; it writes the same record as SaveData, so progress made since the
    /// last explicit save is kept.
    /// </summary>
    public void OnApplicationQuit()
    {
        jsonList.Clear();
        LoadSaveData myLoadSaveData = GameManager.manager.loadSaveData;
        Debug.LogError(myLoadSaveData.CurrentMaxID);
        // XY is taken from GameManager directly rather than from LoadSaveData, matching how
        // LoadStart restores it.
        jsonList.Add(new testJson(myLoadSaveData.Joint, myLoadSaveData.LJFLevel, myLoadSaveData.BHZLevel, myLoadSaveData.ZLPLevel, myLoadSaveData.ZYZCLevel, myLoadSaveData.SettingMainAduio, myLoadSaveData.SettingGameAudio, myLoadSaveData.LevelID, myLoadSaveData.CurrentMaxID, GameManager.manager.XY));
        StreamWriter sw;

        //获取文件路径
        sw = new StreamWriter(Application.persistentDataPath + "/newjson.txt", false, Encoding.UTF8);

        for (int i = 0; i < jsonList.Count; i++)
        {
            sw.WriteLine(JsonUtility.ToJson(jsonList[i]));
        }
        sw.Close();
    }
    /// <summary>
    /// Called by EndGame_Script before it leaves or restarts a level, and after OpenJoin adds
    /// joints.
    /// </summary>
    public void SaveData()
    {
        jsonList.Clear();
        LoadSaveData myLoadSaveData = GameManager.manager.loadSaveData;
        Debug.LogError(myLoadSaveData.CurrentMaxID);
        jsonList.Add(new testJson(myLoadSaveData.Joint, myLoadSaveData.LJFLevel, myLoadSaveData.BHZLevel, myLoadSaveData.ZLPLevel, myLoadSaveData.ZYZCLevel, myLoadSaveData.SettingMainAduio, myLoadSaveData.SettingGameAudio, myLoadSaveData.LevelID, myLoadSaveData.CurrentMaxID, GameManager.manager.XY));
        StreamWriter sw;

        //获取文件路径
        sw = new StreamWriter(Application.persistentDataPath + "/newjson.txt", false, Encoding.UTF8);

        for (int i = 0; i < jsonList.Count; i++)
        {
            sw.WriteLine(JsonUtility.ToJson(jsonList[i]));
        }
        sw.Close();
    }

}
