/*
 * Drives a pop-up menu of up to three buttons that opens and closes through the Animator's "open"
 * bool. Show stores a cancel callback and one callback per visible slot, and hides any button
 * whose label is empty. A click passes the slot index to OnButton, which closes the menu and runs
 * that slot's callback if it is set. OnCancel closes the menu and runs the cancel callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ContextMenu : MonoBehaviour 
{
	[SerializeField] private List<Button> _buttons = new List<Button>();

	private Animator _anim;
	private List<MessageDelegate> _callbacks = new List<MessageDelegate>();

	private MessageDelegate _onCancel;

	[SerializeField]
	private void Awake()
	{
		_anim = GetComponent<Animator>();
	}

	public void Show(MessageDelegate cancelCall,
		string b0, MessageDelegate call0, string b1 = "", MessageDelegate call1 = null,
		string b2 = "", MessageDelegate call2 = null)
	{
		_callbacks.Clear();
		_onCancel = cancelCall;
		// Button 0 is relabelled but its active state is not changed here.
		_buttons[0].GetComponentInChildren<Text>().text = b0;
		// A hidden button 1 keeps its place in the callbacks, so button 2's stays at index 2.
		_callbacks.Add(call0);
		if(!string.IsNullOrEmpty(b1))
		{
			_buttons[1].gameObject.SetActive(true);
			_buttons[1].GetComponentInChildren<Text>().text = b1;
			_callbacks.Add(call1);
		}
		else
		{
			_buttons[1].gameObject.SetActive(false);
			_callbacks.Add(null);
		}

		if(!string.IsNullOrEmpty(b2))
		{
			_buttons[2].gameObject.SetActive(true);
			_buttons[2].GetComponentInChildren<Text>().text = b2;
			_callbacks.Add(call2);
		}
		else
		{
			// No callback entry is added for a hidden button 2, so the list holds two entries and
			// index 2 must not reach OnButton.
			_buttons[2].gameObject.SetActive(false);
		}

		_anim.SetBool("open", true);
	}
	
	public void OnButton(int index)
	{
		_anim.SetBool("open", false);
		if(_callbacks[index] != null)
		{
			_callbacks[index]();
		}
	}

	public void OnCancel()
	{
		_anim.SetBool("open", false);
		if(_onCancel != null)
		{
			_onCancel();
		}
	}
}
