// The engine's part: builds the three scenes in code, as Unity would load them, with every object
// that a script looks up, under the name it looks for, and every public field wired. The values
// (places, speeds, radii, the starting TimeText) are chosen so that a round can be played.
using System;
using UnityEngine;
using UnityEngine.UI;
using cakeslice;

/// <summary>Plays the part of an EventTrigger or UI button wired in the scene.</summary>
public class Trigger : MonoBehaviour
{
	public Action enter, exit, click, down, up;
}

public static class Scenes
{
	public static readonly string[] helps = { "TimeHelp", "PracticeHelp", "StartGameHelp", "TeamHelp", "PositionHelp" };

	public static void register()
	{
		Engine.clearScenes();
		Engine.register("ChoiceScreen", choiceScreen);
		Engine.register("VRLoadGame", () => game(true));
		Engine.register("PhoneLoadGame", () => game(false));
	}

	static GameObject make(string name, Transform parent, float x, float y, float z)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent;
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static Trigger trigger(GameObject o, Action enter, Action exit)
	{
		Trigger t = o.AddComponent<Trigger>();
		t.enter = enter;
		t.exit = exit;
		return t;
	}

	static GameObject text(string name, Transform parent, string value, bool ui)
	{
		GameObject o = make(name, parent, 0, 0, 0);
		if (ui) {
			o.AddComponent<Text>().text = value;
		} else {
			o.AddComponent<TextMesh>().text = value;
			o.AddComponent<MeshRenderer>();
		}
		return o;
	}

	static void choiceScreen()
	{
		Transform canvas = make("Canvas", null, 0, 0, 0).transform;
		canvas.gameObject.AddComponent<Canvas>();
		StartVRGame vr = make("StartVRGame", canvas, 0, 0, 0).AddComponent<StartVRGame>();
		vr.gameObject.AddComponent<AudioSource>();
		vr.gameObject.AddComponent<Trigger>().click = vr.onClick;
		StartPhoneGame phone = make("StartPhoneGame", canvas, 0, 0, 0).AddComponent<StartPhoneGame>();
		phone.gameObject.AddComponent<AudioSource>();
		phone.gameObject.AddComponent<Trigger>().click = phone.onClick;
		// Ticked, as StartVRGame unticks it after a switch back from the game.
		make("SaveChoice", canvas, 0, 0, 0).AddComponent<Toggle>().isOn = true;
	}

	/// <summary>A player's model: body parts as children, the held ball in front.</summary>
	static GameObject model(string name, float x, float y, float z, bool facingMinusX)
	{
		GameObject o = make(name, null, x, y, z);
		o.tag = "Player";
		o.transform.rotation = Quaternion.LookRotation(new Vector3(facingMinusX ? -1 : 1, 0, 0));
		o.AddComponent<Rigidbody>();
		o.AddComponent<CapsuleCollider>().radius = 1.5f;
		o.AddComponent<Animator>();
		o.AddComponent<AudioSource>();
		o.AddComponent<AudioSource>();
		return o;
	}

	static void parts(GameObject o)
	{
		foreach (string part in new[] { "Broom", "Bottoms", "default", "Body", "Hair", "Eyes", "Shoes", "Gloves", "Tops" }) {
			GameObject p = make(part, o.transform, 0, 0, 0);
			p.transform.localPosition = Vector3.zero;
			if (part == "Broom") {
				p.AddComponent<MeshRenderer>();
				continue;
			}
			p.AddComponent<SkinnedMeshRenderer>();
			if (part == "Bottoms" || part == "Body" || part == "Shoes" || part == "Tops") {
				p.AddComponent<Outline>();
			}
			if (part == "Tops") {
				p.AddComponent<CapsuleCollider>().radius = 1f;
			}
		}
	}

	static GameObject heldBall(Transform holder)
	{
		GameObject ball = make("HeldQuaffle", holder, 0, 0, 0);
		ball.transform.localPosition = new Vector3(0, -0.5f, 2.6f);
		ball.AddComponent<MeshRenderer>();
		return ball;
	}

	/// <summary>The pass target a teammate carries as child 10 of its model, or a hoop carries.</summary>
	static void passTarget(Transform holder)
	{
		GameObject target = make("Target", holder, 0, 0, 0);
		target.AddComponent<SpriteRenderer>();
		target.AddComponent<SphereCollider>().radius = 0.1f;
		myTeamPlayerTarget script = target.AddComponent<myTeamPlayerTarget>();
		trigger(target, script.InRange, script.NotInRange);
	}

	static AIPlayer ai(string name, int type, float x, float y, float z, GameObject quaffle)
	{
		GameObject o = model(name, x, y, z, type % 2 == 1);
		parts(o);
		AIPlayer player = o.AddComponent<AIPlayer>();
		player.type = type;
		player.constantSpeed = 20;
		player.heldBall = heldBall(o.transform);
		player.thrownBall = quaffle;
		if (type % 2 == 1) {
			passTarget(o.transform);
		}
		return player;
	}

	static seeker seeker(string name, int type, float x, float y, float z)
	{
		GameObject o = model(name, x, y, z, type == 10);
		parts(o);
		heldBall(o.transform);
		seeker player = o.AddComponent<seeker>();
		player.type = type;
		return player;
	}

	static void game(bool vr)
	{
		main game = make("GameManager", null, 0, 0, 0).AddComponent<main>();
		for (int i = 0; i < 4; i++) {
			game.gameObject.AddComponent<AudioSource>();
		}

		Transform menu = make("Menu", null, 20, 290, 40).transform;
		GameObject[] roles = new GameObject[3];
		string[] roleNames = { "Seeker", "Chaser", "Keeper" };
		for (int i = 0; i < 3; i++) {
			roles[i] = text(roleNames[i], menu, roleNames[i], false);
			roles[i].transform.position = new Vector3(20, 294, 34 + 6 * i);
			roles[i].GetComponent<TextMesh>().fontStyle = FontStyle.Bold;
			roles[i].AddComponent<Outline>();
			roles[i].AddComponent<AudioSource>();
		}
		for (int i = 0; i < 3; i++) {
			position role = roles[i].AddComponent<position>();
			role.positionNum = i;
			role.selection = roles[1];
			trigger(roles[i], role.InRange, role.NotInRange);
		}
		string[] teamNames = { "GreenTeam", "YellowTeam", "RedTeam", "BlueTeam" };
		Color[] teamColors = { Color.green, Color.yellow, Color.red, Color.blue };
		for (int i = 0; i < 4; i++) {
			GameObject item = make(teamNames[i], menu, 20, 290, 34 + 4 * i);
			item.AddComponent<MeshRenderer>();
			item.AddComponent<Outline>();
			item.AddComponent<AudioSource>();
			TeamColor team = item.AddComponent<TeamColor>();
			team.colorNum = i;
			team.color = teamColors[i];
			trigger(item, team.InRange, team.NotInRange);
		}
		GameObject backToMenu = make("BackToMenu", menu, 20, 286, 50);
		backToMenu.AddComponent<SpriteRenderer>();
		backToMenu.AddComponent<Outline>();
		vrIcon icon = backToMenu.AddComponent<vrIcon>();
		icon.biggerVr = make("BiggerVr", menu, 20, 286, 50);
		icon.biggerVr.AddComponent<SpriteRenderer>();
		trigger(backToMenu, icon.InRange, icon.notInRange);

		foreach (string help in helps) {
			make(help, menu, 20, 300, 40).AddComponent<MeshRenderer>().enabled = false;
		}

		GameObject timeStuff = make("TimeStuff", null, 20, 286, 34);
		GameObject timeText = text("TimeText", timeStuff.transform, "0:30", false);
		timeText.transform.position = new Vector3(20, 286, 34);
		GameObject moreTimeButton = make("MoreTime", timeStuff.transform, 20, 286, 38);
		moreTimeButton.AddComponent<MeshRenderer>();
		moreTimeButton.AddComponent<BoxCollider>();
		moreTimeButton.AddComponent<AudioSource>();
		moreTime more = moreTimeButton.AddComponent<moreTime>();
		more.timeTextObject = timeText;
		more.target = make("TimeMenu", timeStuff.transform, 20, 288, 38);
		more.target.AddComponent<MeshRenderer>();
		trigger(moreTimeButton, more.InRange, more.NotInRange);

		Transform hud = make("HUD", null, 0, 0, 0).transform;
		hud.gameObject.AddComponent<Canvas>();
		GameObject clock = text("MyTimeText", hud, "", true);
		GameObject score1 = text("Team 1 Score", hud, "0", true);
		GameObject score2 = text("Team 2 Score", hud, "0", true);
		GameObject status = text("GameStatus", hud, "", true);

		GameObject quaffle = make("quaffle", null, -40, 288, 40);
		quaffle.tag = "Pick up";
		quaffle.AddComponent<MeshRenderer>();
		quaffle.AddComponent<Outline>();
		quaffle.AddComponent<SphereCollider>().radius = 0.8f;
		quaffle.AddComponent<Rigidbody>().drag = 1;
		thrownQuaffle pushed = quaffle.AddComponent<thrownQuaffle>();

		GameObject snitchBall = make("snitch", null, -40, 300, 40);
		snitchBall.AddComponent<MeshRenderer>();
		snitchBall.AddComponent<SphereCollider>().radius = 0.5f;
		foreach (string part in new[] { "LeftWing", "RightWing" }) {
			make("Mesh", make(part, snitchBall.transform, -40, 300, 40).transform, -40, 300, 40).AddComponent<MeshRenderer>();
		}
		snitch flyer = snitchBall.AddComponent<snitch>();
		flyer.speed = 15;
		flyer.gameStatus = status;
		flyer.score1 = score1;
		flyer.score2 = score2;

		startButton start = text("StartGame", null, "Start Game", false).AddComponent<startButton>();
		start.transform.position = new Vector3(20, 282, 40);
		start.gameObject.AddComponent<AudioSource>();
		start.text = start.gameObject;
		start.TimeStuff = timeStuff;
		trigger(start.gameObject, start.InRange, start.notInRange);

		practice training = text("Practice", null, "Practice", false).AddComponent<practice>();
		training.transform.position = new Vector3(20, 282, 46);
		training.gameObject.AddComponent<AudioSource>();
		training.text = training.gameObject;
		training.TimeStuff = timeStuff;
		training.snitch = snitchBall;
		training.quaffle = quaffle;
		training.gameStatus = status;
		trigger(training.gameObject, training.InRange, training.notInRange);

		text("TurtorialText", null, "Pick a position and a team, then look at Start Game", false);

		menu[] buttons = new menu[3];
		string[] buttonNames = { "pause", "play", "end" };
		for (int i = 0; i < 3; i++) {
			buttons[i] = make(buttonNames[i], null, 20, 298, 36 + 4 * (i / 2)).AddComponent<menu>();
			buttons[i].type = i + 1;
			buttons[i].gameObject.AddComponent<MeshRenderer>();
			trigger(buttons[i].gameObject, buttons[i].InRange, buttons[i].NotInRange);
		}
		buttons[0].other = buttons[1].gameObject;
		buttons[1].other = buttons[0].gameObject;

		for (int i = 1; i <= 5; i++) {
			GameObject box = make("Box00" + i, null, -60 + 20 * i, 260, -20);
			box.AddComponent<AudioSource>();
			box.AddComponent<AudioSource>();
		}
		if (vr) {
			make("GvrReticlePointer", null, 0, 0, 0).AddComponent<MeshRenderer>();
		}
		foreach (Vector3 hoop in new[] { main.otherGoal1Pos, main.otherGoal2Pos, main.otherGoal3Pos }) {
			passTarget(make("Hoop", null, hoop.x, hoop.y, hoop.z).transform);
		}

		GameObject me = model("Player", 30, 288, 40, true);
		GameObject head = make("Main Camera", me.transform, 30, 288, 40);
		head.transform.localRotation = Quaternion.identity;
		head.AddComponent<Camera>();
		head.AddComponent<OutlineEffect>();
		parts(me);
		controller local = vr ? me.AddComponent<controller>() : me.AddComponent<controllerPhone>();
		local.speed = 10;
		local.boostSpeed = 25;
		local.heldBall = heldBall(head.transform);
		local.thrownBall = quaffle;
		AIPlayer model3 = me.AddComponent<AIPlayer>();
		model3.type = 3;
		model3.heldBall = local.heldBall;
		model3.thrownBall = quaffle;
		if (!vr) {
			controllerPhone phone = (controllerPhone)local;
			Trigger boost = make("Boost", hud, 0, 0, 0).AddComponent<Trigger>();
			boost.down = phone.boostDown;
			boost.up = phone.boostUp;
			make("Throw", hud, 0, 0, 0).AddComponent<Trigger>().click = phone.throwButton;
		}

		game.me = local;
		game.meInPhone = local as controllerPhone;
		game.otherKeeper = ai("OtherKeeper", 0, -150, 288, 35, quaffle);
		game.myKeeper = ai("MyKeeper", 1, 50, 288, 40, quaffle);
		game.otherChaser1 = ai("OtherChaser1", 2, -100, 285, 30, quaffle);
		game.otherChaser2 = ai("OtherChaser2", 4, -100, 288, 40, quaffle);
		game.myChaser2 = ai("MyChaser2", 5, 25, 285, 30, quaffle);
		game.otherChaser3 = ai("OtherChaser3", 6, -100, 292, 50, quaffle);
		game.myChaser3 = ai("MyChaser3", 7, 25, 292, 50, quaffle);
		game.otherSeeker = seeker("OtherSeeker", 8, -60, 310, 20);
		game.myChaser1 = ai("MyChaser1", 9, 25, 288, 45, quaffle);
		game.mySeeker = seeker("MySeeker", 10, -20, 310, 60);
		game.timeLeftText = clock;
		game.gameStatus = status;
		game.score1 = score1;
		game.score2 = score2;
		game.pause = buttons[0].gameObject;
		game.end = buttons[2].gameObject;

		StartOver again = make("AgainText", null, 20, 280, 40).AddComponent<StartOver>();
		again.gameObject.AddComponent<Outline>();
		again.practiceButton = training;
		again.startGame = start;
		again.snitch = flyer;
		again.quaffle = pushed;
		again.TimeStuff = timeStuff;
		again.score1 = score1;
		again.score2 = score2;
		again.gameStatus = status;
		again.timeLeftText = clock;
		again.pause = buttons[0].gameObject;
		again.play = buttons[1].gameObject;
		again.end = buttons[2].gameObject;
	}
}
