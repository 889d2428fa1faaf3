/*
 * Player settings saved as JSON through JsonUtility. Load puts the file's settings into
 * FlipperGameManager.settings, or defaults when the file is missing, empty or unparseable. It then
 * reports through the callback whether saved data was actually read. Save writes the file and
 * reports whether it exists afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;
using VelveZo.NightScript;

[System.Serializable]
public class SettingsData{
    public bool alertSfx = true;
    public bool typingSfx = true;
    public bool music = true;
    public bool useDarkTheme = false;
    public bool lowPowerMode = false;
    public bool bigFont = false;

    public static void Load(string path, Action<bool> callback){
        bool created = false;
        if(File.Exists(path)){
            string json = File.ReadAllText(path);
            SettingsData data = null;
            // An empty file is logged as an error and falls back to defaults.
            if(json.Length > 0){
                try{
                    data = JsonUtility.FromJson<SettingsData>(json);
                }catch(ArgumentException){
                    data = null;
                }
                // The callback gets true only when parsing returned data; every fallback to
                // defaults reports false.
                if(data != null){
                    created = true;
                }else{
                    data = Default();
                }
            }else{
                Debug.LogError("Settings file not found at " + path + " ! Returning default settings");
                data = Default();
            }
            FlipperGameManager.settings = data;
        }else{
            FlipperGameManager.settings = Default();
        }
        callback(created);
    }
    public bool Save(string path, Action<bool> callback){
        File.WriteAllText(path, JsonUtility.ToJson(this));
        // Success is judged only by the file existing after the write.
        bool saved = File.Exists(path);
        callback(saved);
        return saved;
    }

    private static SettingsData Default(){
        return new SettingsData();
    }

}
