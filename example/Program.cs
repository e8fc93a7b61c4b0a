// The engine's part at run time, which Unity does on the phone: lays out the menu and soccer scenes
// in code, with blank objects where art would be, and turns typed commands into taps, button
// presses and the Back key, running the game's frames between them.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>A 2D Toolkit button as the scenes use it: pressed while shown, it sends its message to its target.</summary>
public class UIButton : MonoBehaviour {
	public GameObject target;
	public string message;
}

public static class Game {
	/// <summary>dotnet run --project example [width height dpi], then one command a line.</summary>
	public static void Main(string[] args) {
		float[] screen = args.Length == 3 ? args.Select(Number).ToArray() : new float[] { 800, 480, 240 };
		Start((int) screen[0], (int) screen[1], screen[2]);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Command(line);
	}

	/// <summary>A new run of the app on a device of this screen: the menu is loaded and started.</summary>
	public static void Start(int width, int height, float dpi) {
		Engine.Reset();
		Screen.width = width;
		Screen.height = height;
		Screen.dpi = dpi;
		Engine.AddScene("menu", Menu);
		Engine.AddScene("soccer", Soccer);
		Engine.Load("menu");
		Engine.Step();
	}

	/// <summary>wait S, press NAME, tap NAME Y, key escape or look NAME; each but wait is followed by one frame.</summary>
	public static void Command(string line) {
		string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		GameObject target = words.Length > 1 ? Engine.Find(words[1]) : null;
		int frames = 1;
		try {
			if (words.Length == 2 && words[0] == "wait") frames = (int) Math.Round(Number(words[1]) / Time.deltaTime);
			else if (words.Length == 3 && words[0] == "tap") EasyTouch.TouchStart(target, new Vector2(Screen.width / 2, Number(words[2])));
			else if (words.Length == 2 && words[0] == "key" && words[1] == "escape") Engine.ReleaseKey(KeyCode.Escape);
			else if (words.Length == 2 && (words[0] == "press" || words[0] == "look") && target == null) Console.WriteLine(words[1] + " is not there");
			else if (words.Length == 2 && words[0] == "press") Press(target);
			else if (words.Length == 2 && words[0] == "look") Look(target);
			else throw new FormatException();
		} catch (FormatException) {
			Console.WriteLine("unknown command: " + line);
			return;
		}
		for (int i = 0; i < frames && !Engine.quit; i++) Engine.Step();
	}

	static float Number(string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static void Press(GameObject button) {
		UIButton ui = button.GetComponent<UIButton>();
		if (ui == null || !button.activeInHierarchy) Console.WriteLine(button.name + " is not a button shown");
		else ui.target.SendMessage(ui.message);
	}

	static void Look(GameObject gameObject) {
		Transform transform = gameObject.transform;
		Renderer renderer = gameObject.renderer;
		Console.WriteLine(gameObject.name + ": position " + transform.position + " rotation " + transform.eulerAngles + " scale " + transform.localScale
			+ (renderer != null ? " colour " + renderer.material.color : "") + (gameObject.activeInHierarchy ? " shown" : " hidden"));
	}

	static T Add<T>(string name) where T : Component, new() {
		return new GameObject(name).AddComponent<T>();
	}

	static GameObject Put(string name, float x, float y, float z) {
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = new Vector3(x, y, z);
		return gameObject;
	}

	static GameObject Button(string name, GameObject target, string message) {
		UIButton button = Add<UIButton>(name);
		button.target = target;
		button.message = message;
		return button.gameObject;
	}

	static void Box(GameObject gameObject, bool trigger) {
		Collider collider = gameObject.AddComponent<Collider>();
		collider.size = new Vector3(1, 4, 8);
		collider.isTrigger = trigger;
	}

	static void Menu() {
		Add<Camera>("MainCamera").gameObject.tag = "MainCamera";
		GameController controller = Add<GameController>("GameController");
		controller.bigBall = new GameObject("BigBall");
		Add<AdMob>("AdMob");
		Button("Play", controller.gameObject, "PlayButton");
		Button("Rate", controller.gameObject, "RateApp");
		Add<DoNotDestroy>("Keeper");
	}

	static void Soccer() {
		GameObject camera = Put("MainCamera", 0, 10, -20), controller = new GameObject("MoveBall");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		Add<bord>("BorderLeft").type = 1;
		Add<bord>("BorderRight").type = 2;
		int[] lanes = { -6, -4, -2, 2, 4, 6 };
		GameObject[] balls = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			balls[i] = Put("Ball" + (i + 1), -10, 0.3f, lanes[i]);
			balls[i].AddComponent<Collider>();
			balls[i].AddComponent<Rigidbody>();
			Add<Renderer>("Ball-Mesh" + (i + 1)).transform.parent = balls[i].transform;
		}
		GameObject goal = Put("Goal", -40, 0, 0), goalLine = Put("GoalLine", -40, 0, 0);
		Box(goal, false);
		goal.AddComponent<NewBehaviourScript>();
		Box(goalLine, true);
		goalLine.AddComponent<FaultTrigger>().ballController = controller;
		tk2dTextMesh score = Add<tk2dTextMesh>("Score"), timer = Add<tk2dTextMesh>("Timer"), reward = Add<tk2dTextMesh>("Reward");
		score.gameObject.AddComponent<GUIScoreCounter>();
		timer.gameObject.AddComponent<GUITimer>();

		MoveBall game = controller.AddComponent<MoveBall>();
		game.adMob = Engine.Find("AdMob");
		game.ball1 = balls[0];
		game.ball2 = balls[1];
		game.ball3 = balls[2];
		game.ball4 = balls[3];
		game.ball5 = balls[4];
		game.ball6 = balls[5];
		game.fault1 = Add<Renderer>("Fault1").gameObject;
		game.fault2 = Add<Renderer>("Fault2").gameObject;
		game.fault3 = Add<Renderer>("Fault3").gameObject;
		game.camera1 = camera;
		game.scorecounter = score.gameObject;
		game.timer1 = timer.gameObject;
		game.timervalue = timer;
		game.goal = goal;
		game.reward = reward;
		game.rewardText = reward.gameObject;
		game.bestScore = Add<tk2dTextMesh>("BestScore");
		game.gameover = new GameObject("GameOver");
		game.go = new GameObject("Go");
		game.newHighScoreText = new GameObject("NewHighScore");
		game.retryButton = Button("Retry", controller, "RetryButton");
		game.whistle = Add<AudioSource>("whistle");
		game.anthem = Add<AudioSource>("anthem");
		game.oh1 = Add<AudioSource>("oh1");
		game.oh2 = Add<AudioSource>("oh2");
		game.oh3 = Add<AudioSource>("oh3");
		game.kick1 = Add<AudioSource>("kick1");
		game.kick2 = Add<AudioSource>("kick2");
		game.kick3 = Add<AudioSource>("kick3");
		game.chanting = Add<AudioSource>("chanting");
		// The stadium's crowd is heard from the start, as a sound that plays on awake.
		game.crowd = Add<AudioSource>("crowd");
		game.crowd.Play();
	}
}
