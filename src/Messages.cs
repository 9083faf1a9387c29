/*
 * Shows queued text messages one at a time on a TextMesh. addMessage enqueues messages, and Update
 * steps a state machine from IDLE to SHOWING to HIDING and back to IDLE, advancing only while no
 * clip is playing. A message added with waitForCancel stays shown until cancelMessage sets the
 * canceled flag; other messages start hiding as soon as their "come" clip ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Messages : MonoBehaviour {
	

	private enum MessageState
	{
		START,
		SHOWING,
		HIDING,
		IDLE
	}
	
	private class Message
	{
		public string text;
		public bool waitForCancel;
	}
	
	TextMesh textMesh;
	public Color color;
	public Font font;
	
	private bool canceled;
	private bool waitForCancel;
	
	private Queue messagesQueue=new Queue();
	private MessageState state=MessageState.IDLE;
	

	
	
	 void Start () {
		textMesh = (TextMesh) GetComponent(typeof(TextMesh));
		// AddClip cuts the default clip by frame range: "come" plays frames 0 to 76 and "hide"
		// plays frames 120 to 149.
		GetComponent<Animation>().AddClip(GetComponent<Animation>().clip, "come", 0, 76);
		GetComponent<Animation>().AddClip(GetComponent<Animation>().clip, "hide", 120, 149);
		textMesh.GetComponent<Renderer>().enabled =false;
		addMessage("Start!", false);
	}
	
	public void addMessage(string message, bool waitForCancel)
	{
		Message mes=new Message();
		mes.text=message;
		mes.waitForCancel=waitForCancel;
		messagesQueue.Enqueue(mes);
	}
	
	public void cancelMessage()
	{
		canceled=true;
	}
	
	
	 void Update () {
		// Every state change waits here for the current clip to end, so "come" and "hide" never
		// cut each other off.
		if(!GetComponent<Animation>().isPlaying)
		{
			if(state==MessageState.IDLE)
			{
				if(messagesQueue.Count>0)
				{
					textMesh.GetComponent<Renderer>().enabled = true;
					Message mes = (Message) messagesQueue.Dequeue();
					
					textMesh.text = mes.text;
					waitForCancel=mes.waitForCancel;
					GetComponent<Animation>().Play("come");
				
					state=MessageState.SHOWING;
				}
			}
			else if(state==MessageState.SHOWING)
			{
				if(!waitForCancel)
				{
					GetComponent<Animation>().Play("hide");
					state=MessageState.HIDING;
				}
				else
				{
					// The flag is cleared only here, when a waiting message starts hiding.
					if(canceled)
					{
						GetComponent<Animation>().Play("hide");
						state=MessageState.HIDING;
						canceled=false;
						textMesh.GetComponent<Renderer>().enabled = false;
					}
				}
			}
			else if(state==MessageState.HIDING)
			{
				state=MessageState.IDLE;
			}
		}
	}
}
