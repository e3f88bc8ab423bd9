/*
 * Runs a step-by-step control tutorial as a state machine. SetCurrentState sets the new state at
 * once, waits, then shows that step's hint, mostly pausing the game with Time.timeScale 0, and
 * finally marks the transition done. Each frame TouchProcess checks touches against the current
 * step, restores time, hides the hint and queues the next state; MouseProcess does the same with
 * the mouse and the A/D keys. Play drives hint animations on real time so they move while paused.
 * The Over state calls X_GameData.SaveTutorial, shows the game UI and destroys the tutorial
 * object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class X_Tutorial : MonoBehaviour {
	public enum TutorialState {
		None=0,
		Start_tip=1,
		Turn_tip=2,
		Turn_left=3,
		Turn_right=4,
		Drift_tip=5,
		Drift_left=6,
		Drift_right=7,
		Prepare_drift_left=8,
		PrePare_drift_right=9,
		Acc=10, // 加速
		Brake=11, // 减速
		Over=12
	};
	
	public GameObject publicObj;
	public GameObject LeftObjAni;
	public GameObject LeftObjShow;
	public GameObject RightObjAni;
	public GameObject RightObjShow;
	public UILabel LeftAniDes;
	public UILabel LeftShowDes;
	public UILabel RightAniDes;
	public UILabel RightShowDes;
	public UILabel PublicDes;
	public Animation AccAni;
	public Animation BrakedAni;
	public UILabel acc_text;

	public UILabel brake_text;
	/// <summary>
	/// Set at the start of each transition, before its wait, so input during the wait is already
	/// matched against the next step.
	/// </summary>
	private TutorialState curState;
	/// <summary>
	/// These arrays are read by fixed index in SetCurrentState and the handlers; tutorialdes[3]
	/// replaces the hint on the held side once the first finger is down.
	/// </summary>
	private string[] tutorialTips = {"The following is the teaching of operations","Steering operation","Drift operation"};
	private string[] tutorialdes ={"Turn left","Turn right","Hold down","Hold on","Hold on to drift"};
	private string[] acc_brake_des={"Slider up to accelerate","Slider down to brake or backward"};
	/// <summary>
	/// False while a SetCurrentState coroutine is pending; the guarded input branches still hide
	/// hints but do not queue another transition, so a held touch does not start a new one every
	/// frame.
	/// </summary>
	private bool StateTranslateOver = true;
	/// <summary>
	/// True while the left mouse button is held, from its down frame to its up frame.
	/// </summary>
	private bool Pressed=false;
	public Animation leftAnimation;
	public Animation rightAnimation;

	// Use this for initialization
	void Start () {
		// A zero wait means the first tip shows and pauses the game right after startup.
		StartCoroutine(SetCurrentState(TutorialState.Start_tip,0f));
	}
	
	// Update is called once per frame
	void Update () {
		TouchProcess();
		switch(curState)
		{
			// Acc and Brake need no input: once each state's setup has run, the next one is
			// queued, Brake after 2 s and Over after 3 s, when the brake hint hides.
			case TutorialState.Acc://加速 
			if(!StateTranslateOver)
				break;
				StartCoroutine(SetCurrentState(TutorialState.Brake,2)); 
				break;
			case TutorialState.Brake://减速
			if(!StateTranslateOver)
				break;
				StartCoroutine(SetCurrentState(TutorialState.Over,3f));break;
		}
	}
	public void MouseProcess()
	{
		// The branch also runs on the release frame, since Pressed is still true then, and that is
		// where Pressed is cleared.
		if(Input.GetMouseButtonDown(0) ||Pressed)
		{
			if(Input.GetMouseButtonDown(0))
				Pressed=true;
			else if(Input.GetMouseButtonUp(0))
				Pressed=false;
			switch(curState)
			{
			case TutorialState.None:
			break;
			case TutorialState.Start_tip://开始
				Time.timeScale =1;
				publicObj.SetActive(false);
				if(!StateTranslateOver)
				break;
				StartCoroutine(SetCurrentState(TutorialState.Turn_tip,2f));
			break;
			case TutorialState.Turn_tip://转向教程
				Time.timeScale =1;
				publicObj.SetActive(false);
				if(!StateTranslateOver)
				break;
				StartCoroutine(SetCurrentState(TutorialState.Turn_left,2f));
			break;
			case TutorialState.Turn_left:
				Vector3 pos =Input.mousePosition;
				if(pos.x < Screen.width*0.5f)
				{
					Time.timeScale =1;
					LeftObjAni.SetActive(false);
					if(!StateTranslateOver)
					break;
					StartCoroutine(SetCurrentState(TutorialState.Turn_right,2f));
				}
			break;
			case TutorialState.Turn_right:
				Vector3 pos1 =Input.mousePosition;
				if(pos1.x > Screen.width*0.5f)
				{
					Time.timeScale =1;
					RightObjAni.SetActive(false);
					if(!StateTranslateOver)
					break;
					StartCoroutine(SetCurrentState(TutorialState.Drift_tip,2f));
				}
			break;
			case TutorialState.Drift_tip:
			Time.timeScale =1;
			publicObj.SetActive(false);
			
			if(!StateTranslateOver)
			break;
			StartCoroutine(SetCurrentState(TutorialState.Drift_left,2f));
			break;
			case TutorialState.Drift_left:
				Vector3 pos2 =Input.mousePosition;
				if(pos2.x < Screen.width*0.5f)
				{
					LeftShowDes.text = tutorialdes[3];
					LeftObjAni.SetActive(false);
					if(!StateTranslateOver)
					break;
					LeftObjShow.SetActive(true);
					StartCoroutine(SetCurrentState(TutorialState.Prepare_drift_left,0f));
				}
			break;
			case TutorialState.Prepare_drift_left:
				// Key D stands in for the touch path's second, right-side finger; A does the same
				// in PrePare_drift_right.
				if (Input.GetKeyDown (KeyCode.D)) 
				{
					Time.timeScale =1;
					LeftObjShow.SetActive(false);
					RightObjAni.SetActive(false);
					if(!StateTranslateOver)
					break;
					StartCoroutine(SetCurrentState(TutorialState.Drift_right,3f));
				}
			break;
			case TutorialState.Drift_right:
				if (Input.mousePosition.x>Screen.width*0.5f)
				{
					RightShowDes.text = tutorialdes[3];
					RightObjAni.SetActive(false);
					if(!StateTranslateOver)
					break;
					RightObjShow.SetActive(true);
					StartCoroutine(SetCurrentState(TutorialState.PrePare_drift_right,0f));
				}
			break;
			case TutorialState.PrePare_drift_right:
				if (Input.GetKeyDown (KeyCode.A)) 
				{
					Time.timeScale =1;
					RightObjShow.SetActive(false);
					LeftObjAni.SetActive(false);
					if (!StateTranslateOver)
						break;
					StartCoroutine (SetCurrentState (TutorialState.Acc,3f));
				}
			break;
			}
		}else if(!Pressed)
		{
			// With the button up, a Prepare step falls back to its Drift step, so the hold must
			// start over.
			switch(curState)
			{
			case TutorialState.Prepare_drift_left:
				StartCoroutine(SetCurrentState(TutorialState.Drift_left,0f));
			break;
			case TutorialState.PrePare_drift_right:
				StartCoroutine(SetCurrentState(TutorialState.Drift_right,0f));
			break;
			}
		}
	}
	public void TouchProcess()
	{
		// While any touch is down, the first touch picks the screen half; the drift steps need
		// that finger held and a second touch on the opposite half.
		int num = Input.touchCount;
		if(num>0 )
		{
			switch(curState)
			{
			case TutorialState.None:
			break;
			case TutorialState.Start_tip:
				Time.timeScale =1;
				publicObj.SetActive(false);
			if(!StateTranslateOver)
				break;
				StartCoroutine(SetCurrentState(TutorialState.Turn_tip,2f));
			break;
			case TutorialState.Turn_tip:
				Time.timeScale =1;
				publicObj.SetActive(false);
				if(!StateTranslateOver)
				break;
				StartCoroutine(SetCurrentState(TutorialState.Turn_left,2f));
			break;
			case TutorialState.Turn_left:
				Vector2 Startpos =Input.touches[0].position;
				// E.g. on a 1080-wide screen, a touch at x 300 is left of 540, so the left hint
				// hides and Turn_right is queued after 1 s (2 s on the mouse path).
				if(Startpos.x < Screen.width*0.5f)
				{
					Time.timeScale =1;
					LeftObjAni.SetActive(false);
					if(!StateTranslateOver)
					break;
					StartCoroutine(SetCurrentState(TutorialState.Turn_right,1));
				}
			break;
			case TutorialState.Turn_right:
				Vector2 Startpos1 =Input.touches[0].position;
				if(Startpos1.x > Screen.width*0.5f)
				{
					Time.timeScale =1;
					RightObjAni.SetActive(false);
					if(!StateTranslateOver)
					break;
					StartCoroutine(SetCurrentState(TutorialState.Drift_tip,1f));
				}
			break;
			case TutorialState.Drift_tip:
				Time.timeScale =1;
				publicObj.SetActive(false);
				
				if(!StateTranslateOver)
				break;
				StartCoroutine(SetCurrentState(TutorialState.Drift_left,1f));
			break;
			case TutorialState.Drift_left:
			Vector2 Startpos2 =Input.touches[0].position;
				if(Startpos2.x < Screen.width*0.5f)
				{
					LeftShowDes.text = tutorialdes[3];
					LeftObjAni.SetActive(false);
					if(!StateTranslateOver)
					break;
					// The held side's show object replaces its animated hint only when no
					// transition is pending.
					LeftObjShow.SetActive(true);
					StartCoroutine(SetCurrentState(TutorialState.Prepare_drift_left,0f));
				}
			break;
			case TutorialState.Prepare_drift_left:
				// Only a second touch on the right half completes the left drift; the first touch
				// is not checked again here.
				if (num>1)
				{
					Vector2 Startpos3 =Input.touches[1].position;
					if (Startpos3.x>Screen.width*0.5f) 
					{
						Time.timeScale =1;
						LeftObjShow.SetActive(false);
						RightObjAni.SetActive(false);
						if(!StateTranslateOver)
						break;
						// The game runs unpaused for 3 s before the right drift hint appears.
						StartCoroutine(SetCurrentState(TutorialState.Drift_right,3f));
					}
				}
			break;
			case TutorialState.Drift_right:
				{
					Vector2 Startpos4 =Input.touches[0].position;
					if (Startpos4.x > Screen.width * 0.5f)
					{
						RightShowDes.text = tutorialdes[3];
						RightObjAni.SetActive(false);
						if (!StateTranslateOver)
							break;
						RightObjShow.SetActive(true);
						StartCoroutine(SetCurrentState(TutorialState.PrePare_drift_right, 0f));
					}
				}
			break;
			case TutorialState.PrePare_drift_right:
				if (num>1)
				{
					Vector2 Startpos5 =Input.touches[1].position;
					if (Startpos5.x < Screen.width * 0.5f)
					{
						Time.timeScale =1;
						RightObjShow.SetActive(false);
						LeftObjAni.SetActive(false);
						if (!StateTranslateOver)
							break;
						// Completing the right drift ends the input-driven steps, and Acc follows
						// after 3 s.
						StartCoroutine(SetCurrentState(TutorialState.Acc,3f));
					}
				}
				break;
			}
		}else
		{
			// With all fingers lifted, a half-done drift goes back to its Drift step, which shows
			// the first hint again with no wait.
			switch(curState)
			{
			case TutorialState.Prepare_drift_left:
				StartCoroutine(SetCurrentState(TutorialState.Drift_left,0f));
			break;
			case TutorialState.PrePare_drift_right:
				StartCoroutine(SetCurrentState(TutorialState.Drift_right,0f));
			break;
			}
		}
		}
	IEnumerator SetCurrentState(TutorialState state,float Waittime)
	{
		StateTranslateOver = false;
		curState=state;
		// WaitForSeconds counts scaled time, so each handler sets timeScale to 1 before queuing;
		// otherwise this wait would not end while the previous step's pause holds.
		yield return new WaitForSeconds(Waittime);
		Debug.Log("CurrentState = "+curState);
		switch (curState)
		{
		case TutorialState.Start_tip:
				PublicDes.text = tutorialTips[0];
				publicObj.SetActive(true);
				Time.timeScale = 0;
			break;
		case TutorialState.Turn_tip:
			PublicDes.text = tutorialTips[1];
			publicObj.SetActive(true);
			Time.timeScale = 0;
			break;
		case TutorialState.Turn_left:
				LeftAniDes.text = tutorialdes[0];
				LeftObjAni.SetActive(true);
				// Play runs with useTimeScale false, so the finger animation advances on real time
				// even though timeScale is set to 0 next.
				StartCoroutine(Play(leftAnimation,"LeftfingerAni",false));
				Time.timeScale=0;
			break;
		case TutorialState.Turn_right:
				RightAniDes.text = tutorialdes[1];
				RightObjAni.SetActive(true);
				StartCoroutine(Play(rightAnimation,"RightfingerAni",false));
				Time.timeScale=0;
			break;
		case TutorialState.Drift_tip:
				PublicDes.text = tutorialTips[2];
				publicObj.SetActive(true);
				Time.timeScale = 0;
			break;
		case TutorialState.Drift_left:
				LeftAniDes.text = tutorialdes[2];
				LeftObjAni.SetActive(true);
				LeftObjShow.SetActive(false);
				RightObjAni.SetActive(false);
				StartCoroutine(Play(leftAnimation,"LeftfingerAni",false));
				Time.timeScale = 0;
			break;
		case TutorialState.Prepare_drift_left:
				// Prepare steps show the opposite-side hint for the second finger while the first
				// finger keeps holding.
				RightAniDes.text = tutorialdes[4];
				RightObjAni.SetActive(true);
				StartCoroutine(Play(rightAnimation,"RightfingerAni",false));
				Time.timeScale = 0;
			break;
		case TutorialState.Drift_right:
				RightAniDes.text = tutorialdes[2];
				RightObjAni.SetActive(true);
				RightObjShow.SetActive(false);
				LeftObjAni.SetActive(false);
				StartCoroutine(Play(rightAnimation,"RightfingerAni",false));
				Time.timeScale = 0;
			break;
		case TutorialState.PrePare_drift_right:
				LeftAniDes.text = tutorialdes[4];
				LeftObjAni.SetActive(true);
				StartCoroutine(Play(leftAnimation,"LeftfingerAni",false));
				Time.timeScale = 0;
			break;
		case TutorialState.Acc:
		{
				AccAni.gameObject.SetActive(true);
				acc_text.text=acc_brake_des[0];
				StartCoroutine(Play(AccAni, "AccAni", false));
				// Acc and Brake do not pause the game; ShowMinute hides the object again after 3 s
				// of scaled time.
				ShowMinute(AccAni.gameObject, 3);
			}
			break;
		case TutorialState.Brake:
		{
				BrakedAni.gameObject.SetActive(true);
				brake_text.text=acc_brake_des[1];
				StartCoroutine(Play(BrakedAni, "BrakeAni", false));
				ShowMinute(BrakedAni.gameObject, 3);
		}
			break;

		case TutorialState.Over:
				// Destroying the object also stops its remaining coroutines, including any Play
				// loop still running.
				X_GameData.SaveTutorial (0, true);
				UserControlInput._instance.GameRunUI.SetActive (true);
				Destroy (this.gameObject);
			break;
		}
		StateTranslateOver = true;
	}
	static IEnumerator Play(Animation animation,string clipName,bool useTimeScale,System.Action onComplete = null)
	{
		if(!useTimeScale)
		{
			AnimationState _currState = animation[clipName];
			bool isPlaying = true;
			float _progressTime = 0f;
			float _timeAtLastFrame = 0f;
			float _timeAtCurrentFrame = 0f;
			float deltaTime = 0f;
			
			animation.Play (clipName);
			_timeAtLastFrame = Time.realtimeSinceStartup;
			
			while (isPlaying) 
			{
				_timeAtCurrentFrame = Time.realtimeSinceStartup;
				deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
				_timeAtLastFrame = _timeAtCurrentFrame;
				
				_progressTime += deltaTime;
				_currState.normalizedTime = _progressTime / _currState.length;
				animation.Sample ();
				if (_progressTime >= _currState.length)
				{
					// A looping clip restarts from 0 and never ends the coroutine, so onComplete
					// only runs for non-looping clips.
					if (_currState.wrapMode != WrapMode.Loop)
					{
						isPlaying = false;
					} 
					else
					{
						_progressTime = 0.0f;
					}
				}
				
				yield return new WaitForEndOfFrame();
			}
			yield return null;
			if(onComplete != null)
				onComplete();
		}
		else
		{
			// With useTimeScale true, the clip goes to Animation.Play and the coroutine ends at
			// once, so onComplete is not called.
			animation.Play(clipName);
		}
	}
	/// <summary>
	/// Starts Show, which shows the object and hides it again after time seconds of scaled time,
	/// without blocking the caller.
	/// </summary>
	void ShowMinute(GameObject obj,float time)
	{
		StartCoroutine (Show (obj, time));
	}
	IEnumerator Show(GameObject obj,float time)
	{
		obj.SetActive (true);
		yield return new WaitForSeconds (time);
		obj.SetActive (false);
	}

}
