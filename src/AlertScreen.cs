/*
 * Shows one alert banner by filling its texts, setting the Animator's "open" bool and playing the
 * alert sound. One specific message text makes Show set a global restart flag.
 * RestartSequenceCheck later consumes that flag: it starts the restart coroutine, runs the
 * darleneStart script and clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using VelveZo.NightScript;

[RequireComponent(typeof(Animator))]
public class AlertScreen : MonoBehaviour {
	private const float SHOW_TIME = 4f;

	public VelveZo.NightScript.Script darleneStart;
	public UnityEngine.UI.Text headerText;
	public UnityEngine.UI.Text messageText;
	public UnityEngine.UI.Text timeStamp;
	private Animator animator;

	public bool isOpen{
		get
			{
				// Until Start has cached the Animator, the banner reports itself closed.
				if(animator == null)
				return false;
				return animator.GetBool("open");
			}
	}

	void Start () {
		animator = GetComponent<Animator>();
	}

	public void Show(string hdr, string msg, System.DateTime time){
        if(msg == "Sorry, we ran into a problem. E-Corp Messaging will restart now."){
            GlobalVariableManager.main.SetFlag("Global_SetRestart",true);
        }
		headerText.text = hdr.ToUpper();
		messageText.text = msg;
		timeStamp.text = Utilities.TimeSince(time);
		animator.SetBool("open", true);
        AudioManager.main.PlayAlertSFX();
	}
	public void Hide(){
		animator.SetBool("open", false);
	}
	
    public void PlayVideo(){

    }

    public void RestartSequenceCheck(){
        if(GlobalVariableManager.main.GetFlag("Global_SetRestart")){
            Debug.Log("Do restart");
            StartCoroutine(StaticScriptCommands.DoRestartSequence());
            darleneStart.Run();
            GlobalVariableManager.main.SetFlag("Global_SetRestart",false);
        }
    }
}
