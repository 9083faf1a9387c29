using UnityEngine;

public class LevelGroupSelect : MonoBehaviour {

	Animation anim;
	Animation rotatingAnim;
	bool start;
	bool isAnimFinish = true;
	ChangingState state = ChangingState.IDLE;
	enum ChangingState
	{
		START_HIDE_FORWARD,
		HIDING_FORWARD,
		START_MOVE_FORWARD,
		MOVING_FORWARD,
		START_HIDE_BACKWARD,
		HIDING_BACKWART,
		START_MOVING_BACK,
		MOVING_BACK,
		IDLE
	}

	public AnimationEvent createAe()
	{
		AnimationEvent ae = new AnimationEvent ();
		ae.objectReferenceParameter = this;
		ae.time = 0.3f;
		ae.functionName = "animFinish";
		return ae;
	}

	void Start () {
		GameObject go = GameObject.Find ("tabletRotator");
		rotatingAnim = (Animation)go.GetComponent(typeof(Animation));
		rotatingAnim.Play ();
		anim = (Animation)GetComponent(typeof(Animation));
		anim.AddClip (anim.clip, "comeNext", 0, 90);
		anim.AddClip (anim.clip, "hideNext", 91, 113);
		anim.AddClip (anim.clip, "hidePrev", 170, 236);
		anim.AddClip (anim.clip, "comePrev", 113, 140);

		AnimationEvent ae = createAe ();
		anim.GetClip ("comeNext").AddEvent (ae);
		anim.GetClip ("hideNext").AddEvent (ae);
		anim.GetClip ("comePrev").AddEvent (ae);
		ae = createAe ();
		ae.time = 1;
		anim.GetClip ("hidePrev").AddEvent (ae);
	}



	public void animFinish()
	{
		isAnimFinish = true;
	}

	void Update () {
		if (!start) {
			anim.Play ("comeNext", PlayMode.StopAll);
			start = true;
			isAnimFinish = false;
		}
		if (isAnimFinish)
		{
			if (state == ChangingState.START_HIDE_FORWARD) {
				anim.Play ("hideNext", PlayMode.StopAll);
				isAnimFinish = false;
				state = ChangingState.HIDING_FORWARD;
			} else if (state == ChangingState.HIDING_FORWARD) {
				anim.Play ("comeNext", PlayMode.StopAll);
				isAnimFinish = false;
				state = ChangingState.MOVING_FORWARD;
			} else if (state == ChangingState.MOVING_FORWARD) {
				state = ChangingState.IDLE;
			} else if (state == ChangingState.START_HIDE_BACKWARD) {
				anim.Play ("hidePrev", PlayMode.StopAll);
				isAnimFinish = false;
				state = ChangingState.HIDING_BACKWART;
			} else if (state == ChangingState.HIDING_BACKWART) {
				anim.Play ("comePrev", PlayMode.StopAll);
				isAnimFinish = false;
				state = ChangingState.MOVING_BACK;
			} else if (state ==ChangingState.MOVING_BACK) {
				state = ChangingState.IDLE;
			} 
		}
	}

	void OnGUI () {
		int width = Screen.width / 6;
		int height = Screen.height / 10;
		if (GUI.Button (new Rect (0, Screen.height- height, width, height), "Poprzedni")) {
			if (isAnimFinish == false || state != ChangingState.IDLE) {
				return;
			}
			state = ChangingState.START_HIDE_BACKWARD;
		}

		if (GUI.Button (new Rect (Screen.width - width, Screen.height-height, width, height), "Nastepny")) {
			if (isAnimFinish == false || state != ChangingState.IDLE) {
				return;
			}
			state = ChangingState.START_HIDE_FORWARD;
		}
	}
}
