/*
 * Serializable save state: chat logs and queues, saved script positions, the alert log and queue,
 * unread counters, contact knowledge and player info. The GetOrCreate methods search their list by
 * character name and add a new entry on a miss. Script states are recorded by script ID and node,
 * and StartupSavedScriptState replays them. SetNotifications schedules one Android notification at
 * the soonest pending alert or chat message, and ClearNotifications cancels it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;
using VelveZo.NightScript;

[System.Serializable]
public class FlipperGameState{
    public bool finishedSignUp = false;
    public List<CharacterChatLog> chatLogs = new List<CharacterChatLog>();
    public List<CharacterChatQueue> chatQueues = new List<CharacterChatQueue>();
    public List<ScriptState> scriptStates = new List<ScriptState>();
    public AlertLog alertLog = new AlertLog();
    public AlertQueue alertQueue = new AlertQueue();
    /// <summary>
    /// AlertController.OnEnter resets this counter, and each released alert adds one.
    /// </summary>
    public int unreadAlerts = 0;
    public bool unreadAttachments = false;
    public List<string> additionalContacts = new List<string>();
    public List<ContactKnowledge> knowledgeList = new List<ContactKnowledge>();
    public List<string> photoKnowledgeID = new List<string>();
    public List<string> audioKnowledgeID = new List<string>();
    public List<string> videoKnowledgeID = new List<string>();
    /// <summary>
    /// Global variables stored as JSON text, starting as an empty object.
    /// </summary>
    public string globalVariables = "{}";
    public string userName = "Kevin";
    public string scriptPointer = string.Empty;

    public List<string> unreadMessageNames = new List<string>();
    public List<string> unreadContactNames = new List<string>();

    public static FlipperGameState Empty(){
        return new FlipperGameState();
    }

    public void SetScriptState(UnityEngine.Object obj, int id){
        // The exact type comparison rejects subclasses of Script as well as any other object.
        if(obj.GetType() != typeof(Script)){ Debug.LogError("Can't add, Not a script!"); return; }
        Script scr = (Script)obj;
        ScriptState newState = new ScriptState { scriptName = scr.name, nodeID = id, scriptID = scr.GetID() };
        // Each script and node pair is saved once; a repeat is logged as an error and not added.
        if(!scriptStates.Exists(s => s.scriptID == scr.GetID() && s.nodeID == id)){
            scriptStates.Add(newState);            
        }else{ Debug.LogError("Already saved state for " + newState.scriptID + " node " + newState.nodeID); }
    }

    public void RemoveScriptState(UnityEngine.Object obj, int id){
        if(obj.GetType() != typeof(Script)){ Debug.LogError("Can't remove, Not a script!"); return; }
        Script scr = (Script)obj;
        if(scriptStates.Exists(s => s.scriptID == scr.GetID() && s.nodeID == id)){
            // Find returns the first match and Remove drops that instance, so one entry goes per
            // call.
            scriptStates.Remove(scriptStates.Find(s => s.scriptID == scr.GetID() && s.nodeID == id));
        }else{ Debug.Log("Could not find: " + obj.name + " scriptID: " + scr.GetID() + " node: + " + id ); }
    }

    public void StartupSavedScriptState(){
        // The loop runs over a copy, so anything added to scriptStates while scripts restart does
        // not disturb it; this method puts no old entry back.
        List<ScriptState> list = new List<ScriptState>(scriptStates);
        scriptStates.Clear();
        foreach(ScriptState sc in list){
            Script script = Script.GetScript(sc.scriptID);
            if(script != null){
                // If resuming from the saved node fails, the script runs from its start. Control
                // then falls through to the error log below, as it also does when no script has
                // the ID.
                if(script.RunParallelFromNode(sc.nodeID)){ continue; }
                else{ script.Run(); }
             }
            Debug.LogError("Invalid script: " + sc.scriptName + " node " + sc.nodeID);
        }
    }

    public CharacterChatLog GetOrCreateChatLog(string character){
        foreach(CharacterChatLog log in chatLogs){
            if(log.characterName == character) return log;
        }
        CharacterChatLog newLog = new CharacterChatLog(character);
        chatLogs.Add(newLog);
        return newLog;
    }

    public CharacterChatQueue GetOrCreateChatQueue(string character){
        foreach(CharacterChatQueue queue in chatQueues){
            if(queue.contactName == character) return queue;
        }
        CharacterChatQueue newQueue = new CharacterChatQueue(character);
        chatQueues.Add(newQueue);
        return newQueue;
    }

    public ContactKnowledge GetOrCreateKnowledgeList(string character){
        foreach(ContactKnowledge knowledge in knowledgeList){
            if(knowledge.charName == character) return knowledge;
        }
        ContactKnowledge newList = new ContactKnowledge(character);
        knowledgeList.Add(newList);
        return newList;
    }

    public void SetNotifications(){
        // Scheduling stays off until the notif_enabled_ preference is non-zero, which
        // StoryBoard.RegisterForNotificationsStatic sets to 1.
        int setting = PlayerPrefs.GetInt("notif_enabled_",0);
        if(setting == 0){
            return;
        }
        SetAndroidNotification();
    }

    private void SetMessageNotifications(){
        foreach(CharacterChatQueue queue in chatQueues){
            ScheduledChatMessage chatMessage = null;
            foreach(ScheduledChatMessage scm in queue.queue){
                if(chatMessage == null){
                    chatMessage = scm;
                    continue;
                }
                if(scm.time < chatMessage.time){
                    chatMessage = scm;
                    continue;
                }
            }
            if(chatMessage == null){
                continue;
            }
            string contactName = FlipperGameManager.main.contactKnowledge.CheckForName(chatMessage.character);
            string textBody = "New message(s) from " + contactName;
        }
    }

    private void SetAlertNotifications(){
        ScheduledAlerts alert = null;
        foreach(ScheduledAlerts sa in alertQueue.queue){
            if(alert == null){
                alert = sa;
                continue;
            }
            if(sa.time < alert.time){
                alert = sa;
                continue;
            }
        }
        if(alert == null){
            return;
        }
        string textBody = "New alert(s) have been received";
    }

    private void SetAndroidNotification(){
        // Starts a hundred years ahead so that any pending time beats it; notification records
        // whether anything is pending at all.
        DateTime soonest = DateTime.Now.AddYears(100);
        bool notification = false;
        foreach(ScheduledAlerts sa in alertQueue.queue){
            notification = true;
            if(sa.time < soonest){
                soonest = sa.time;
            }
        }
        // Every alert is scanned, but only the first entry of each chat queue is checked.
        foreach(CharacterChatQueue queue in chatQueues){
            if(queue.first == null){
                continue;
            }
            notification = true;
            if(queue.first.time < soonest){
                soonest = queue.first.time;
            }
        }
        if(!notification){
            return;
        }
        // Seconds from now to the soonest item, rounded to a whole number: an item 90.6 s away
        // gives 91, and an overdue item gives a negative delay.
        long delta = Convert.ToInt64((soonest - DateTime.Now).TotalSeconds);
        // Scheduled under the fixed ID 8, the same ID ClearNotifications cancels.
        AndroidLocalNotification.SendNotification(8,delta,"ECorp Messaging","You have new message(s)",Color.black,true,true,true,"",AndroidLocalNotification.NotificationExecuteMode.ExactAndAllowWhileIdle);

    }

    /// <summary>
    /// Cancels the one scheduled notification (ID 8), and any scheduled under an entry's hash code
    /// as its ID.
    /// </summary>
    public void ClearNotifications(){
        foreach(CharacterChatQueue queue in chatQueues){
            foreach(ScheduledChatMessage sm in queue.queue){
                AndroidLocalNotification.CancelNotification(sm.GetHashCode());
            }
        }
        foreach(ScheduledAlerts sa in alertQueue.queue){
            AndroidLocalNotification.CancelNotification(sa.GetHashCode());
        }
        AndroidLocalNotification.CancelNotification(8);
    }

}
