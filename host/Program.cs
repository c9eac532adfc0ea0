// The engine's part for the brick breaker outside Unity: builds each scene's objects in code, as Unity's scene
// files would hold them, runs frames and feeds the commands typed on standard input (see README.md).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Program
{
	public static void Main()
	{
		Launch();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// As in Unity, an error is logged and the game goes on.
			try
			{
				Run(line);
			}
			catch (Exception e)
			{
				// Reflective calls, such as button, SendMessage and the frame's calls, wrap a
				// script's exception in a TargetInvocationException, so the inner message is the
				// one printed.
				Console.WriteLine((e.InnerException ?? e).Message);
			}
		}
	}

	/// <summary>
	/// Build must be installed before LoadLevel, because LoadLevel calls it at once. The single
	/// frame then runs Awake and Start for the Start scene. The tests call this method instead of
	/// Main.
	/// </summary>
	public static void Launch()
	{
		Application.platform = RuntimePlatform.Android;
		Application.sceneBuilder = Build;
		Application.LoadLevel("Start");
		MonoBehaviour.Frame();
	}

	public static void Run(string line)
	{
		// Empty entries are dropped, so extra spaces do no harm. A missing argument throws
		// IndexOutOfRangeException, which Main reports.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0)
		{
			return;
		}
		switch (word[0])
		{
			case "load":
				Application.LoadLevel(word[1]);
				break;
			case "frames":
				for (int i = 0; i < int.Parse(word[1]); i++)
				{
					MonoBehaviour.Frame();
				}
				break;
			case "button":
				string[] call = word[1].Split('.');
				// Finds the first script whose class name matches, searching inactive objects too;
				// First throws if none matches. Only public methods are found, and the optional
				// third word goes through Find, which sees only active objects.
				var script = GameObject.Scene.SelectMany(g => g.GetComponents<MonoBehaviour>()).First(s => s.GetType().Name == call[0]);
				script.GetType().GetMethod(call[1]).Invoke(script, word.Length > 2 ? new object[] { GameObject.Find(word[2]) } : null);
				break;
			case "touch":
				Input.touches = new[] { new Touch { phase = Enum.Parse<TouchPhase>(word[1]), position = new Vector2(float.Parse(word[2]), float.Parse(word[3])) } };
				// As Unity on a device, a touch also moves the mouse, and a new touch presses it.
				Input.mousePosition = Input.touches[0].position;
				Input.pressed = word[1] == "Began";
				break;
			case "mouse":
				Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);
				break;
			case "press":
				Input.pressed = true;
				break;
			case "key":
				Input.horizontal = float.Parse(word[1]);
				break;
			case "hit":
				// Find takes the first active object with that name, so each "hit Ball Brick"
				// reaches the earliest brick left. Destroying that brick removes it from the
				// scene, so the next hit takes another.
				GameObject a = GameObject.Find(word[1]), b = GameObject.Find(word[2]);
				a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b });
				b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a });
				break;
			case "move":
				GameObject.Find(word[1]).transform.position = new Vector3(float.Parse(word[2]), float.Parse(word[3]), 0);
				break;
			case "pref":
				PlayerPrefs.SetInt(word[1], int.Parse(word[2]));
				break;
			case "ad":
				Advertisement.nextResult = Enum.Parse<ShowResult>(word[1]);
				break;
			case "show":
				foreach (var g in GameObject.Scene.Where(g => g.active))
				{
					Console.WriteLine(g.name + " " + g.transform.position + Describe(g));
				}
				break;
		}
		// The closing frame lets Update see this command's input exactly once, since Frame then
		// clears the touches and the press. show only reads.
		if (word[0] != "frames" && word[0] != "show")
		{
			MonoBehaviour.Frame();
		}
	}

	/// <summary>
	/// The checks run Text, then Slider, then Image, so an object with several of these shows only
	/// the first. Otherwise a nonzero z rotation prints with at most two decimals, e.g. 1.5 as
	/// "rotation 1.5".
	/// </summary>
	static string Describe(GameObject g)
	{
		if (g.GetComponent<Text>() is Text text)
		{
			return " text " + text.text;
		}
		if (g.GetComponent<Slider>() is Slider slider)
		{
			return " slider " + slider.value + " of " + slider.maxValue;
		}
		if (g.GetComponent<Image>() is Image image)
		{
			return " sprite " + image.sprite?.name + (g.GetComponent<Button>()?.interactable == false ? " locked" : "");
		}
		return g.transform.eulerAngles.z != 0 ? " rotation " + g.transform.eulerAngles.z.ToString("0.##") : "";
	}

	static GameObject Add(string name, float x, float y, params Type[] components)
	{
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, y, 0);
		components.ToList().ForEach(c => g.AddComponent(c));
		return g;
	}

	static void Set(Component script, string field, object value)
	{
		script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
	}

	static void Build(string scene)
	{
		if (scene == "Start")
		{
			Add("SoundManager", 0, 0, typeof(AudioSource), typeof(SoundManager));
			Add("AdManager", 0, 0, typeof(AdManager));
			Add("UnityAds", 0, 0, typeof(UnityAds));
		}
		if (scene == "Map")
		{
			var mapCamera = Add("Main Camera", 0, 0, typeof(Camera), typeof(MapCamera)).GetComponent<MapCamera>();
			mapCamera.Camera = mapCamera.GetComponent<Camera>();
			mapCamera.endMap = 10;
			var map = Add("Map_Manager", 0, 0, typeof(Map_Manager)).GetComponent<Map_Manager>();
			map.lockLevel = new Sprite { name = "lock" };
			map.levelUnlock = new Sprite { name = "unlock" };
			Set(map, "_levelsButtons", Enumerable.Range(1, 3).Select(i => Add("Level" + i, 0, i, typeof(Image), typeof(Level), typeof(Button)).GetComponent<Button>()).ToArray());
		}
		if (scene == "Game")
		{
			Add("Main Camera", 0, 0, typeof(Camera));
			var paddle = Add("Paddle", 0, -3, typeof(PaddleScript));
			var paddleScript = paddle.GetComponent<PaddleScript>();
			Set(paddleScript, "_leftBlockTransform", Add("LeftBlock", -3, -3).transform);
			Set(paddleScript, "_rightBLockTransform", Add("RightBlock", 3, -3).transform);
			var game = Add("GameManager", 0, 0, typeof(GameManager)).GetComponent<GameManager>();
			Set(game, "_paddle", paddle);
			Set(game, "_ball", Add("Ball", 0, -2.7f, typeof(Rigidbody2D)));
			var brick = new GameObject("Brick");
			brick.AddComponent<Brick>();
			// Kept out of the scene, the template gets no frames and escapes Find, FillFields and
			// LoadLevel's destruction. Instantiate adds each brick copy to the scene.
			GameObject.Scene.Remove(brick);
			Set(Add("LevelsManager", 0, 0, typeof(LevelsManager)).GetComponent<LevelsManager>(), "_brickPrefab", brick);
			Add("UiManager", 0, 0, typeof(UiManager));
			// At 1/60 seconds a frame, the tests expect this speed to turn the gear 1.5 degrees in
			// one frame.
			Add("Gear", 0, 4, typeof(RotateScript)).GetComponent<RotateScript>().speed = 90;
		}
		FillFields();
	}

	// Each serialized field still unset gets what a scene would hold: a sprite or clip, or an object with a component of the
	// field's type; panels (with an Animator), buttons and star images start hidden.
	static void FillFields()
	{
		// The scene is copied first because the loop adds objects to it. The objects made here are
		// not filled in turn.
		foreach (var script in GameObject.Scene.ToList().SelectMany(g => g.GetComponents<MonoBehaviour>()))
		{
			foreach (var field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				Type type = field.FieldType;
				// Leading underscores are dropped, so Level1's _number becomes the object
				// Level1.number that the tests read.
				string name = field.Name.TrimStart('_');
				// Skips fields already set, fields whose type is not a Unity object, and private
				// fields without SerializeField (&& binds before ||).
				if (field.GetValue(script) != null || !typeof(UnityEngine.Object).IsAssignableFrom(type) || !field.IsPublic && !field.IsDefined(typeof(SerializeField)))
				{
					continue;
				}
				if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
				{
					// Assets get a new instance named after the field: SoundManager's _click
					// becomes a clip named click, which prints as "sound click".
					var asset = (UnityEngine.Object)Activator.CreateInstance(type);
					asset.name = name;
					field.SetValue(script, asset);
					continue;
				}
				var g = new GameObject(script.gameObject.name + "." + name);
				// Panels, buttons and any field with star in its name start hidden, so
				// Level1.star1 stays hidden until a script shows it. Other components start
				// active.
				g.SetActive(type != typeof(GameObject) && type != typeof(Button) && !name.ToLower().Contains("star"));
				field.SetValue(script, type == typeof(GameObject) ? g.AddComponent<Animator>().gameObject : g.AddComponent(type));
			}
		}
	}
}
