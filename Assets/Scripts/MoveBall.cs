using UnityEngine;
using System.Collections;

/// <summary>
/// Drives six balls along the same path at once. Each ball has its own moving and saved flags, and
/// its own lane in z that PositionBallN sets. A tap deflects a ball. Missed balls are counted in
/// faultCounter, and three of them end the round.
/// </summary>
public class MoveBall : MonoBehaviour {
	
	public   		GameObject 	adMob;					// ad controller
	
	// ball1
	public	 		GameObject	ball1;					// ball
	private  		GameObject	ball1mesh;				// mesh of ball
	private	 		bool		ball1isMoving;			// moving?
	private			bool		ball1saved;				// touched?
	// fault1
	public			GameObject	fault1;
	// fault2
	public 			GameObject	fault2;
	// fault3
	public			GameObject	fault3;
	//fault counter
	private 		int			faultCounter;			// fault counter - used for checking gameover
	
	// ball2
	public	 		GameObject	ball2;					// ball
	private  		GameObject	ball2mesh;				// mesh of ball
	private	 		bool		ball2isMoving;			// moving?
	private			bool		ball2saved;				// touched?
	// ball3
	public	 		GameObject	ball3;					// ball
	private  		GameObject	ball3mesh;				// mesh of ball
	private	 		bool		ball3isMoving;			// moving?
	private			bool		ball3saved;				// touched?
	// ball4
	public	 		GameObject	ball4;
	private  		GameObject	ball4mesh;
	private	 		bool		ball4isMoving;
	private			bool		ball4saved;
	// ball5
	public	 		GameObject	ball5;
	private  		GameObject	ball5mesh;
	private	 		bool		ball5isMoving;
	private			bool		ball5saved;
	// ball6
	public	 		GameObject	ball6;
	private  		GameObject	ball6mesh;
	private	 		bool		ball6isMoving;
	private			bool		ball6saved;
	
	public			GameObject	camera1;				// main camera
	public			GameObject	scorecounter;			// score counter text
	public			GameObject	timer1;					// timer
	
	public			GameObject	goal;					// goal object
	public	 		tk2dTextMesh reward;				// reward text
	public			GameObject	rewardText;				// reward text object
	public			tk2dTextMesh timervalue;			// timer text
	private			string		myTimer;				// timer text
	private			int			myScore;				// user's score
	private			int			myAward;				// user's award
	private			int			awardScore = -1;		// score the award was last updated for
	public 			GameObject	gameover;				// gameover
	
	public			GameObject	go;						// go text
	private			bool		gameStopped;			// game stopped?
	
	private 		float 		ballSpeed = 2.5f;		// speed of ball movement
	private 		float 		ballRotation = 2.5f;	// ball rotation
	private 		float 		ball1PosZ = -6;			// ball1 z position
	private			float 		ball2PosZ = -4;			// ball2 z position
	private			float 		ball3PosZ = -2;			// ball3 z position
	private			float 		ball4PosZ;			// ball4 z position
	private			float 		ball5PosZ;			// ball5 z position	
	private			float 		ball6PosZ;			// ball6 z position
	
	public 			GameObject	retryButton;			// retry button
	public 			GameObject	newHighScoreText;		// new highscore text
	
	public 			tk2dTextMesh bestScore;				// bestscore text
	
	
	public			AudioSource	whistle;				// sound: whistle
	public			AudioSource	anthem;					// sound: ballsong
	
	public			AudioSource	oh1;					// sound: oh1
	private			bool		oh1playing;				// oh1 playing?
	private			bool		oh2playing;				// oh2 playing?
	private			bool		oh3playing;				// oh3 playing?
	public			AudioSource	oh2;					// sound: oh2
	public			AudioSource	oh3;					// sound: oh3
	public			AudioSource	crowd;					// sound: crowd
	
	public			AudioSource	kick1;					// sound: kick1
	public			AudioSource	kick2;					// sound: kick2
	public			AudioSource	kick3;					// sound: kick3
	
	public 			AudioSource	chanting;				// sound: chanting

	
	/// <summary>
	/// Resets the round state and shows the "go!" prompt. Start runs once, so RetryButton repeats
	/// most of these steps for later rounds.
	/// </summary>
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;				// stay on screen (never sleep)
	
		// The ad is shown only at game over, so it is hidden when play begins.
		AdMob.HideAd1();		
		
		ball1mesh 			= ball1.transform.FindChild("Ball-Mesh1").gameObject;		// find ball1mesh
		ball2mesh 			= ball2.transform.FindChild("Ball-Mesh2").gameObject;		// find ball2mesh
		ball3mesh 			= ball3.transform.FindChild("Ball-Mesh3").gameObject;		// find ball3mesh
		ball4mesh 			= ball4.transform.FindChild("Ball-Mesh4").gameObject;		// find ball4mesh
		ball5mesh 			= ball5.transform.FindChild("Ball-Mesh5").gameObject;		// find ball5mesh
		ball6mesh 			= ball6.transform.FindChild("Ball-Mesh6").gameObject;		// find ball6mesh
		
		// The timer is read back at game over by GetTimer, and that text is stored with a new high
		// score.
		timer1.SendMessage("BeginTimer");												// start timer
		
		faultCounter		= 0;														// reset faultcounter
			
		gameover.SetActive(false);													// disable gameover
		retryButton.SetActive(false);												// disable retry button
		newHighScoreText.SetActive(false);											// disable new highscore text	
	
		ShowGoButton();																// show go button

		// GetInt returns 0 when the key has never been set, so no high score is shown until a
		// round has ended with at least one save.
		int HighScore = PlayerPrefs.GetInt("myHighScore");							// display highscore
		if (HighScore > 0) {
			bestScore.text = "HIGH SCORE: " + HighScore.ToString ();
			bestScore.Commit();
		}
		
	}
	
	/// <summary>
	/// The isMoving flag is set at the start of each MoveBallN call, so a ball is sent on its way
	/// only once. It becomes free again only after its tween's onComplete calls PositionBallN. This
	/// loop keeps every ball cycling without any other scheduling.
	/// </summary>
	void Update () {

		if (!ball1isMoving) {
			MoveBall1();
		}
		if (!ball2isMoving) {
			MoveBall2();
		}
		if (!ball3isMoving) {
			MoveBall3();
		}
		if (!ball4isMoving) {
			MoveBall4();
		}
		if (!ball5isMoving) {
			MoveBall5();
		}
		if (!ball6isMoving) {
			MoveBall6();
		}

	
	}
	
	/// <summary>
	/// Runs after Update, so the checks below see this frame's score and fault count.
	/// </summary>
	void LateUpdate() {
		
				
		// Balls travel from x = -10 to x = -40, so -35 marks the last sixth of the path. At
		// ballSpeed 2.5 a ball covers 30 units in 2.5 s, which is 12 per second, and crosses -35
		// about 2.08 s after its delay ends. The goal shakes every frame while any unsaved ball is
		// in that stretch.
		if (ball1.transform.position.x < -35 && !ball1saved || ball2.transform.position.x < -35 && !ball2saved || ball3.transform.position.x < -35 && !ball3saved || ball4.transform.position.x < -35 && !ball4saved || ball5.transform.position.x < -35 && !ball5saved || ball6.transform.position.x < -35 && !ball6saved) { 
			ShakeScreen();					// shake goal
		
		
		}

		
		// Award text and speed only change while a round is running, so the game-over text set
		// below is not overwritten, and only for a new score, so the award's punch and chanting
		// start once.
		if (!gameStopped && myScore != awardScore) {					// while game is not over
			awardScore = myScore;
			UpdateAward ();												// update awards
		}
		
		
		// Each level checks >= rather than ==, so reaching 3 also keeps faults 1 and 2 red. The oh
		// flags make each sound play once per round. RetryButton clears them.
		if (faultCounter > 0) {											// if goal missed
			if (faultCounter >= 1) {
			
				if (!oh1playing) {
					oh1playing = true;
					PlayOh1 ();
				}
				
				fault1.renderer.material.color = new Color(1, 0, 0, 1);
			}
			if (faultCounter >= 2) {
				if (!oh2playing) {
				oh2playing = true;
				PlayOh2 ();		
				}
				
				
				fault2.renderer.material.color = new Color(1, 0, 0, 1);
			}
			if (faultCounter >= 3) {
				if (!oh3playing) {
					oh3playing = true;
					PlayOh3 ();	
				}
				
				fault3.renderer.material.color = new Color(1, 0, 0, 1);
			}
		}
		
		// gameStopped is set inside this block, so it runs once per round even though faultCounter
		// stays at 3.
		if (faultCounter >= 3 && !gameStopped) {						// if 3 faults - gameover
		
			// Below 10 no award message has been earned, so the last text is replaced. UpdateAward
			// no longer runs, so it stays.
			if (myScore < 10) {											// if player did not reach 10
				reward.text = "OOOOOOOH!";								// display reward 'OOOOOOOOH'
				reward.Commit();
				AnimateAward();
			}
			
			AdMob.ShowAd1();											// display ad
			
			gameover.SetActive(true);									// gameover
			
			crowd.Stop();
			chanting.Stop();
			
			anthem.Play();												// play anthem
			
			iTween.PunchScale(gameover, iTween.Hash("x", 0.2f, "y", 0.2f, "time", 1.0f, "easetype", iTween.EaseType.linear, "name", "gameover"));
			
			// The retry button appears after a one-second wait, so a tap that was already under
			// way does not hit it right away.
			StartCoroutine(ShowRetryButton());							// display retry button...
			
			gameStopped = true;											// stop game
			
			// Must run before the high score is saved, because it fills myTimer.
			GetTimer();													// read timer
			
			int HighScore = PlayerPrefs.GetInt("myHighScore");			// check highscore
			// Strict comparison, so a tie keeps the stored score, time and award. A round with
			// score 0 never writes anything.
			if (HighScore < myScore) {
			
				PlayerPrefs.SetInt("myHighScore", myScore);				// set new highscore
				PlayerPrefs.SetString("myHighScoreTime", myTimer);		// high highscore time
				PlayerPrefs.SetInt("myHighScoreAward", myAward);		// set highscore award
							
				bestScore.text = "HIGH SCORE: " + myScore.ToString ();	// display highscore text
				bestScore.Commit();
				
				StartCoroutine(ShowHighScoreText());					// show message if new highscore
			}
			
		}
		
		
	}
	
	/// <summary>
	/// Starts ball 1's run to the goal line. Each ball has its own delay (0.1 to 1.6 s) so they do
	/// not arrive together. The rotation loops until it is stopped by name.
	/// </summary>
	private void MoveBall1() {												// move ball1
		ball1isMoving = true;
		ball1saved = false;
		// When the tween completes, PositionBall1 runs. That is the only place in the normal loop
		// that resets ball1isMoving.
		iTween.MoveTo(ball1, iTween.Hash("x", -40, "z", 0, "time", ballSpeed, "easetype", iTween.EaseType.linear, "delay", .3f, "name", "ball1", "onCompleteTarget", this.gameObject, "onComplete", "PositionBall1"));
    	iTween.RotateBy(ball1mesh, iTween.Hash("z", 6.8f, "name", "ball1mesh", "time", ballRotation, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.linear));
	
	}	
	
	private void MoveBall2() {
		ball2isMoving = true;
		ball2saved = false;
		iTween.MoveTo(ball2, iTween.Hash("x", -40, "z", 0, "time", ballSpeed, "easetype", iTween.EaseType.linear, "delay", .9f, "name", "ball2", "onCompleteTarget", this.gameObject, "onComplete", "PositionBall2"));
    	iTween.RotateBy(ball2mesh, iTween.Hash("z", 6.8f, "name", "ball2mesh", "time", ballRotation, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.linear));
	
	}	
	
	private void MoveBall3() {	
		ball3isMoving = true;
		ball3saved = false;
		iTween.MoveTo(ball3, iTween.Hash("x", -40, "z", 0, "time", ballSpeed, "easetype", iTween.EaseType.linear, "delay", .1f, "name", "ball3", "onCompleteTarget", this.gameObject, "onComplete", "PositionBall3"));
    	iTween.RotateBy(ball3mesh, iTween.Hash("z", 6.8f, "name", "ball3mesh", "time", ballRotation, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.linear));
	
	}
	
	private void MoveBall4() {	
		ball4isMoving = true;
		ball4saved = false;
		iTween.MoveTo(ball4, iTween.Hash("x", -40, "z", 0, "time", ballSpeed, "easetype", iTween.EaseType.linear, "delay", .9f, "name", "ball4", "onCompleteTarget", this.gameObject, "onComplete", "PositionBall4"));
    	iTween.RotateBy(ball4mesh, iTween.Hash("z", 6.8f, "name", "ball4mesh", "time", ballRotation, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.linear));
	
	}
	
	private void MoveBall5() {	
		ball5isMoving = true;
		ball5saved = false;
		iTween.MoveTo(ball5, iTween.Hash("x", -40, "z", 0, "time", ballSpeed, "easetype", iTween.EaseType.linear, "delay", .3f, "name", "ball5", "onCompleteTarget", this.gameObject, "onComplete", "PositionBall5"));
    	iTween.RotateBy(ball5mesh, iTween.Hash("z", 6.8f, "name", "ball5mesh", "time", ballRotation, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.linear));
	
	}	
	
	private void MoveBall6() {	
		ball6isMoving = true;
		ball6saved = false;
		iTween.MoveTo(ball6, iTween.Hash("x", -40, "z", 0, "time", ballSpeed, "easetype", iTween.EaseType.linear, "delay", 1.6f, "name", "ball6", "onCompleteTarget", this.gameObject, "onComplete", "PositionBall6"));
    	iTween.RotateBy(ball6mesh, iTween.Hash("z", 6.8f, "name", "ball6mesh", "time", ballRotation, "looptype", iTween.LoopType.loop, "easetype", iTween.EaseType.linear));
	
	}
	
	
	/// <summary>
	/// Puts ball 1 back at the start of its fixed lane and clears the green save colour. It runs
	/// after both a miss and a save.
	/// </summary>
	private void PositionBall1() {													// position ball1
		// This lane value also decides which side a tap sends the ball to.
		ball1PosZ = -6;
		ball1.transform.position = new Vector3(-10f, 0.3f, ball1PosZ);
		ball1mesh.renderer.material.color = new Color(1, 1, 1, 1);
		ball1isMoving = false;
	}
	
	private void PositionBall2() {													// position ball2
		ball2PosZ = -4;
		ball2.transform.position = new Vector3(-10f, 0.3f, ball2PosZ);
		ball2mesh.renderer.material.color = new Color(1, 1, 1, 1);
		ball2isMoving = false;
	}
	
	private void PositionBall3() {													// position ball3
		ball3PosZ = -2;
		ball3.transform.position = new Vector3(-10f, 0.3f, ball3PosZ);
		ball3mesh.renderer.material.color = new Color(1, 1, 1, 1);
		ball3isMoving = false;
	}
	
	private void PositionBall4() {													// position ball4
		ball4PosZ = 2;
		ball4.transform.position = new Vector3(-10f, 0.3f, ball4PosZ);
		ball4mesh.renderer.material.color = new Color(1, 1, 1, 1);
		ball4isMoving = false;
	}
	
	private void PositionBall5() {													// position ball5
		ball5PosZ = 4;
		ball5.transform.position = new Vector3(-10f, 0.3f, ball5PosZ);
		ball5mesh.renderer.material.color = new Color(1, 1, 1, 1);
		ball5isMoving = false;
	}
	
	private void PositionBall6() {													// position ball6
		ball6PosZ = 6;
		ball6.transform.position = new Vector3(-10f, 0.3f, ball6PosZ);
		ball6mesh.renderer.material.color = new Color(1, 1, 1, 1);
		ball6isMoving = false;
	}
	
	
	
	/// <summary>
	/// The handler is attached only while the component is enabled. Removing it again in OnDestroy
	/// has no effect if OnDisable has already removed it.
	/// </summary>
	void OnEnable () {
		EasyTouch.On_TouchStart += On_TouchStart;					// enable easytouch
	}
	
	void OnDisable () {
		EasyTouch.On_TouchStart -= On_TouchStart;					// disable easytouch
	}
	
	void OnDestroy () {
		EasyTouch.On_TouchStart -= On_TouchStart;					// disable easytouch
	}
	
	
	
	
	/// <summary>
	/// Handles a tap on a ball. Each matching ball scores one point and is knocked out sideways.
	/// Taps after game over are ignored.
	/// </summary>
	public void On_TouchStart (Gesture gesture){					// check for touch
		
		if (gesture.pickObject == ball1 && !ball1saved && !gameStopped) {
			
		kick1.Play();												// sound: kick

		ball1saved = true;											// ball1 touched
		myScore++;													// add score
		scorecounter.SendMessage("DisplayScore", myScore);			// display score
		
			int ballTargetPosZ;

			
			// Balls in negative-z lanes are pushed further negative, and the others further
			// positive. A touch lower than 280 pixels on screen sends the ball wider. For example,
			// ball 1 at z = -6 tapped at y = 150 goes to z = -30, and tapped at y = 400 it goes to
			// z = -10.
			if (ball1PosZ < 0) {
					
				if (gesture.position.y < 280) {
					ballTargetPosZ = -30; } else { ballTargetPosZ = -10; }
				
				
				} else 
				
				if (gesture.position.y < 280) {
					ballTargetPosZ = 30; } else { ballTargetPosZ = 10; }
				
				
		ball1mesh.renderer.material.color = new Color(0, 1, 0, 1);
		// The approach tween is stopped so its onComplete does not reset the ball partway through
		// the deflection. The rotation is stopped by its name because it lives on the mesh child.
		iTween.Stop(ball1);
		iTween.StopByName("ball1mesh");
		// This tween has a different name and a 0.5 s time, and still ends in PositionBall1, which
		// puts the ball back into the cycle.
		iTween.MoveTo(ball1, iTween.Hash("x", -40, "z", ballTargetPosZ, "time", 0.5f, "easetype", iTween.EaseType.linear, "name", "ball1stopped", "onCompleteTarget", this.gameObject, "onComplete", "PositionBall1"));
	
		}
		
		if (gesture.pickObject == ball2 && !ball2saved && !gameStopped) {
		
		kick2.Play();
					
		ball2saved = true;
		myScore++;
		scorecounter.SendMessage("DisplayScore", myScore);
		
			int ballTargetPosZ;

			
			if (ball2PosZ < 0) {
					
				if (gesture.position.y < 280) {
					ballTargetPosZ = -30; } else { ballTargetPosZ = -10; }
				} else 
				
				if (gesture.position.y < 280) {
					ballTargetPosZ = 30; } else { ballTargetPosZ = 10; }
						
		ball2mesh.renderer.material.color = new Color(0, 1, 0, 1);
		iTween.Stop(ball2);
		iTween.StopByName("ball2mesh");
		iTween.MoveTo(ball2, iTween.Hash("x", -40, "z", ballTargetPosZ, "time", 0.5f, "easetype", iTween.EaseType.linear, "name", "ball2stopped", "onCompleteTarget", this.gameObject, "onComplete", "PositionBall2"));
	
		}
		
		if (gesture.pickObject == ball3 && !ball3saved && !gameStopped) {
		
		kick3.Play();
			
		ball3saved = true;
		myScore++;
		scorecounter.SendMessage("DisplayScore", myScore);
		
			int ballTargetPosZ;

			
			if (ball3PosZ < 0) {
					
				if (gesture.position.y < 280) {
					ballTargetPosZ = -30; } else { ballTargetPosZ = -10; }
				} else 
				
				if (gesture.position.y < 280) {
					ballTargetPosZ = 30; } else { ballTargetPosZ = 10; }
						
		ball3mesh.renderer.material.color = new Color(0, 1, 0, 1);
		iTween.Stop(ball3);
		iTween.StopByName("ball3mesh");
		iTween.MoveTo(ball3, iTween.Hash("x", -40, "z", ballTargetPosZ, "time", 0.5f, "easetype", iTween.EaseType.linear, "name", "ball3stopped", "onCompleteTarget", this.gameObject, "onComplete", "PositionBall3"));
	
		}
		
		if (gesture.pickObject == ball4 && !ball4saved && !gameStopped) {
		
		kick1.Play();
			
		ball4saved = true;
		myScore++;
		scorecounter.SendMessage("DisplayScore", myScore);

			int ballTargetPosZ;
		
			if (ball4PosZ < 0) {
					
				if (gesture.position.y < 280) {
					ballTargetPosZ = -30; } else { ballTargetPosZ = -10; }
				
				
				} else 
				
				if (gesture.position.y < 280) {
					ballTargetPosZ = 30; } else { ballTargetPosZ = 10; }
				
		ball4mesh.renderer.material.color = new Color(0, 1, 0, 1);
		iTween.Stop(ball4);
		iTween.StopByName("ball4mesh");
		iTween.MoveTo(ball4, iTween.Hash("x", -40, "z", ballTargetPosZ, "time", 0.5f, "easetype", iTween.EaseType.linear, "name", "ball4stopped", "onCompleteTarget", this.gameObject, "onComplete", "PositionBall4"));
	
		}
		
		if (gesture.pickObject == ball5 && !ball5saved && !gameStopped) {
		
		kick1.Play();
			
		ball5saved = true;
		myScore++;
		scorecounter.SendMessage("DisplayScore", myScore);
		
			int ballTargetPosZ;

			
			if (ball5PosZ < 0) {
					
				if (gesture.position.y < 280) {
					ballTargetPosZ = -30; } else { ballTargetPosZ = -10; }
				
				
				} else 
				
				if (gesture.position.y < 280) {
					ballTargetPosZ = 30; } else { ballTargetPosZ = 10; }
		
		ball5mesh.renderer.material.color = new Color(0, 1, 0, 1);
		iTween.Stop(ball5);
		iTween.StopByName("ball5mesh");
		iTween.MoveTo(ball5, iTween.Hash("x", -40, "z", ballTargetPosZ, "time", 0.5f, "easetype", iTween.EaseType.linear, "name", "ball5stopped", "onCompleteTarget", this.gameObject, "onComplete", "PositionBall5"));
	
		}
		
		if (gesture.pickObject == ball6 && !ball6saved && !gameStopped) {
		
		kick1.Play();
			
		ball6saved = true;
		myScore++;
		scorecounter.SendMessage("DisplayScore", myScore);
		
			int ballTargetPosZ;

			
			if (ball6PosZ < 0) {
					
				if (gesture.position.y < 280) {
					ballTargetPosZ = -30; } else { ballTargetPosZ = -10; }
				
				
				} else 
				
				if (gesture.position.y < 280) {
					ballTargetPosZ = 30; } else { ballTargetPosZ = 10; }
		
		ball6mesh.renderer.material.color = new Color(0, 1, 0, 1);
		iTween.Stop(ball6);
		iTween.StopByName("ball6mesh");
		iTween.MoveTo(ball6, iTween.Hash("x", -40, "z", ballTargetPosZ, "time", 0.5f, "easetype", iTween.EaseType.linear, "name", "ball6stopped", "onCompleteTarget", this.gameObject, "onComplete", "PositionBall6"));
	
		}

		
	}
		
	/// <summary>
	/// Called once for each new score while playing. The equality tests mean each message matches
	/// only at that exact value. A higher score test later in the method wins for the same
	/// frame. myAward is the medal level saved with a new high score.
	/// </summary>
	private void UpdateAward() {										// update award
	
		if (myScore == 0) {												// score == 0
			myAward = 0;
			reward.text = "GO GO GO!";
			reward.Commit();
			AnimateAward();
		}
		if (myScore == 1) {												// score == 1
			myAward = 0;
			reward.text = "REACH 200!";
			reward.Commit();
			AnimateAward();
		}
		if (myScore == 10) {											// score == 10
			myAward = 1;
			reward.text = "WELL DONE!";
			reward.Commit();
			AnimateAward();
			chanting.Play();
		}
		if (myScore == 20) {											// score == 20
			myAward = 2;
			reward.text = "GREAT!";
			reward.Commit();
			AnimateAward();
		}
		if (myScore == 30) {											// score == 30
			myAward = 3;
			reward.text = "NICE!";
			reward.Commit();
			AnimateAward();
			chanting.Play();
		}
		if (myScore == 40) {											// score == 40
			myAward = 4;
			reward.text = "YOU ARE GOOD!";
			reward.Commit();
			AnimateAward();
		}
		if (myScore == 50) {											// score == 50
			myAward = 5;
			reward.text = "WONDERFUL!";
			reward.Commit();
			AnimateAward();
			chanting.Play();
		}
		if (myScore == 60) {											// score == 60
			myAward = 6;
			reward.text = "VERY NICE!";
			reward.Commit();
			AnimateAward();
		}
		if (myScore == 70) {											// score == 70
			myAward = 7;
			reward.text = "GO FOR BRONZE!";
			reward.Commit();
			AnimateAward();
			chanting.Play();
		}
		if (myScore == 80) {											// score == 80
			myAward = 8;
			reward.text = "WOW!!!";
			reward.Commit();
			AnimateAward();
		}
		if (myScore == 90) {											// score == 90
			myAward = 9;
			reward.text = "AWESOME!";
			reward.Commit();
			AnimateAward();
			chanting.Play();
		}
		if (myScore == 100) {											// score == 100
			myAward = 10;
			reward.text = "A FEW MORE!";
			reward.Commit();
			AnimateAward();
		}
		if (myScore == 110) {											// score == 110
			myAward = 11;
			reward.text = "BRONZE MEDAL!";
			reward.Commit();
			AnimateAward();
			chanting.Play();
		}
		if (myScore == 120) {											// score == 120
			myAward = 12;
			reward.text = "AMAZING!";
			reward.Commit();
			AnimateAward();
		}
		if (myScore == 130) {
			myAward = 13;												// score == 130
			reward.text = "GO FOR SILVER!";
			reward.Commit();
			AnimateAward();
			chanting.Play();
		}
		if (myScore == 140) {											// score == 140
			myAward = 14;
			reward.text = "YOU CAN DO IT!";
			reward.Commit();
			AnimateAward();
		}
		if (myScore == 150) {											// score == 150
			myAward = 15;
			reward.text = "UNBELIEVABLE!";
			reward.Commit();
			AnimateAward();
			chanting.Play();
		}
		if (myScore == 160) {											// score == 160
			myAward = 16;
			reward.text = "SILVER MEDAL!";
			reward.Commit();
			AnimateAward();
		}
		if (myScore == 170) {											// score == 170
			myAward = 17;
			reward.text = "YOU ARE A PRO!";
			reward.Commit();
			AnimateAward();
			chanting.Play();
		}
		if (myScore == 180) {											// score == 180
			myAward = 18;
			reward.text = "ALMOST THERE!";
			reward.Commit();
			AnimateAward();
		}
		if (myScore == 190) {											// score == 190
			myAward = 19;
			reward.text = "GO FOR GOLD!";
			reward.Commit();
			AnimateAward();
			chanting.Play();
		}
		if (myScore == 200) {											// score == 200
			myAward = 20;
			reward.text = "GOLD MEDAL!";
			reward.Commit();
			AnimateAward();
		}
		// Every score above 200 matches here, so this runs on every save from then on.
		if (myScore > 200) {											// score > 200
			myAward = 21;
			reward.text = "WORLD CUP!!";
			reward.Commit();
			AnimateAward();
			chanting.Play();
		}
		
		
		// Only balls started after this point use the faster values. Tweens already running keep
		// their times. RetryButton restores 2.5.
		if (myScore > 100) {											// score > 100 - game gets faster
			ballRotation = 2;
			ballSpeed = 2;
		}	
		
	}
	
	private void AnimateAward() {										// animate award
		
   		iTween.PunchScale(rewardText, iTween.Hash("x", 0.2f, "y", 0.2f, "time", 1.0f, "easetype", iTween.EaseType.linear, "name", "animateaward"));
  
	}
	
			
	private void ShakeScreen() {										// shake goal
		iTween.PunchPosition(goal, iTween.Hash("x", 0.2f, "z", 0.2f, "y", 0, "time", .05f, "easetype", iTween.EaseType.linear, "name", "shakescreen"));
	}
	
	/// <summary>
	/// faultCounter is increased only here, and this class never calls it.
	/// </summary>
	private void FaultCounter() {										// add fault
		faultCounter = faultCounter + 1;
	}
	
	
	private void GetTimer() {											// read timer
		timer1.SendMessage("EndTimer");
		// Reads the text after EndTimer, so myTimer holds the final time.
		timervalue = timervalue.GetComponent<tk2dTextMesh>();
		myTimer = timervalue.text;

	}
	
	
	private void ShowGoButton() {										// show "go!" button
		go.SetActive(true);
   		whistle.Play();
   		// After the one-second punch, HideGoButton removes the prompt.
   		iTween.PunchScale(go, iTween.Hash("x", 0.2f, "y", 0.2f, "time", 1.0f, "easetype", iTween.EaseType.linear, "name", "go", "onCompleteTarget", this.gameObject, "onComplete", "HideGoButton"));
  		
	}
	
	private void HideGoButton() {										// hide "go!" button
		// This also clears a leftover "new high score" message when a new round starts.
		newHighScoreText.SetActive(false);								// disable highscore text
		go.SetActive(false);											// disable "go!" button				
	}
	
	
	/// <summary>
	/// Starts a new round without reloading the scene. The balls are placed back at their start
	/// before their tweens are stopped. PositionBallN clears isMoving, so Update restarts every
	/// ball on the next frame.
	/// </summary>
	private void RetryButton() {										// retry button
	
		gameover.SetActive(false);										// disable gameover
		anthem.Stop();													// stop anthem
		chanting.Stop();												// stop chanting
		crowd.Play();													// start crowd
		
		oh1playing = false;												// stop playing fault sounds
		oh2playing = false;
		oh3playing = false;
	
		timer1.SendMessage("BeginTimer");								// restart timer
		
		faultCounter = 0;												// reset fault counter
		
		myScore = 0;													// reset score
		awardScore = -1;
		scorecounter.SendMessage("DisplayScore", myScore);				// display score
		
		gameStopped = false;											// start game
		
		PositionBall1();												// reset ball positions
		PositionBall2();
		PositionBall3();
		PositionBall4();
		PositionBall5();
		PositionBall6();
		
		fault1.renderer.material.color = new Color(1, 1, 1, 1);			// fault counter - reset color
		fault2.renderer.material.color = new Color(1, 1, 1, 1);
		fault3.renderer.material.color = new Color(1, 1, 1, 1);
		
		// Both the approach and deflection tweens are stopped here, so no old onComplete moves a
		// ball after it has been reset.
		iTween.Stop(ball1);												// stop rotation of ball1-6
		iTween.StopByName("ball1mesh");
		iTween.Stop(ball2);
		iTween.StopByName("ball2mesh");
		iTween.Stop(ball3);
		iTween.StopByName("ball3mesh");
		iTween.Stop(ball4);
		iTween.StopByName("ball4mesh");
		iTween.Stop(ball5);
		iTween.StopByName("ball5mesh");
		iTween.Stop(ball6);
		iTween.StopByName("ball6mesh");
		// The high-score punch loops forever, so it must be stopped by name before the text is
		// hidden.
		iTween.StopByName("newhighscoretext");							// stop animation of highscoe text
		
		newHighScoreText.SetActive(false);								// disable new highscore text
		
		reward.text = "NOPPES";											// reset reward text
		reward.Commit();
		retryButton.SetActive(false);									// disable retry button
		
		ballRotation = 2.5f;											// reset ball speed
		ballSpeed = 2.5f;
		
		ShowGoButton();												// show "go!" button

		AdMob.HideAd1();												// hide ad

	}
	
	/// <summary>
	/// Waits one second so the message appears after the game-over punch. It keeps pulsing until
	/// RetryButton stops it.
	/// </summary>
	IEnumerator ShowHighScoreText() {									// new highscore text
		yield return new WaitForSeconds(1);
		newHighScoreText.SetActive(true);
   		iTween.PunchScale(newHighScoreText, iTween.Hash("x", 0.2f, "y", 0.2f, "time", 1.0f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop, "name", "newhighscoretext"));
  
	}
	
	IEnumerator ShowRetryButton() {										// show retry button after 1 sec (gameover)
		yield return new WaitForSeconds(1);
		retryButton.SetActive(true);
	}
	
	

	private void PlayOh1() {
		oh1.Play();
	}
	
	private void PlayOh2() {
		oh2.Play();
	}
	
	private void PlayOh3() {
		oh3.Play();
	}
	
	void OnApplicationPause (bool paused) {
     		if (paused) {

      		} else {

      		}
		}

}
