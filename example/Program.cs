// The start: it does the engine's part for the game's scripts. It builds the scene, then plays it
// frame by frame from commands read one a line, and prints what the screen shows after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Program {
	/// <summary>
	/// The scene that the scripts expect: the camera with music and effects, the car and road
	/// segment prefabs, the game script, and the two steering buttons below the road.
	/// </summary>
	public static void Build(){
		Engine.Reset();
		Time.deltaTime = 0.02f;
		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 0, -20);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
		camera.AddComponent<audioControl>().Clip = new AudioClip[] {
			new AudioClip { name = "click" }, new AudioClip { name = "100" }, new AudioClip { name = "crash" }};
		GameObject car = new GameObject("car");
		car.AddComponent<BoxCollider>().isTrigger = true;
		GameObject game = new GameObject("_GameScript");
		GlobalData data = game.AddComponent<GlobalData>();
		data.objCar = car.transform;
		data.objBox = new GameObject("box").transform;
		game.AddComponent<Track>();
		game.AddComponent<_game>();
		AddButton("left", -3);
		AddButton("right", 3);
	}
	static void AddButton(string name, float x){
		GameObject button = new GameObject(name);
		button.tag = "button";
		button.transform.position = new Vector3(x, -2, -10);
		button.AddComponent<BoxCollider>();
	}
	/// <summary>
	/// click X Y: the mouse held at X,Y from the top left for a frame, released on the next;
	/// key NAME: a key down for a frame, up on the next; wait S: S seconds of frames.
	/// </summary>
	public static string Command(string line){
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch(word.FirstOrDefault()){
		case "click":
			Input.mousePosition = new Vector3(float.Parse(word[1]), Screen.height - float.Parse(word[2]), 0);
			Input.mouseHeld = true;
			Engine.Frame();
			Input.mouseHeld = false;
			Input.mouseUp = true;
			Engine.Frame();
			Input.mouseUp = false;
			break;
		case "key":
			Input.keyDown = Enum.Parse<KeyCode>(word[1]);
			Engine.Frame();
			Input.keyUp = Input.keyDown;
			Input.keyDown = null;
			Engine.Frame();
			Input.keyUp = null;
			break;
		case "wait":
			for(double frames = Math.Round(double.Parse(word[1], CultureInfo.InvariantCulture) / Time.deltaTime); frames > 0; frames--) Engine.Frame();
			break;
		default:
			return "commands: click X Y, key LeftArrow|RightArrow|Escape, wait SECONDS";
		}
		return Show();
	}
	/// <summary>
	/// The textures drawn this frame, the player's x and each oncoming car's x,z, the clips playing.
	/// </summary>
	public static string Show(){
		Car[] cars = Engine.All<Car>().ToArray();
		return "screen: " + string.Join(" ", Engine.screen)
			+ "\nroad: player " + Number(cars.First(c => c.isPlayer).transform.position.x) + ", cars"
			+ string.Concat(cars.Where(c => c.Enabled && !c.isPlayer).Select(c => " " + Number(c.transform.position.x) + "," + Number(c.transform.position.z)))
			+ "\nsound: " + string.Join(" ", Engine.All<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name));
	}
	static string Number(float value){
		return value.ToString("0.##;-0.##;0", CultureInfo.InvariantCulture);
	}
	static void Main(){
		Build();
		Console.WriteLine(Command("wait 0.02"));
		for(string line; !Engine.quit && (line = Console.ReadLine()) != null;){
			try{
				Console.WriteLine(Command(line));
			}catch(Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException){
				Console.WriteLine(Command(""));
			}
		}
	}
}
