/*
 * Runs the game loop: in egGame mode it advances time and distance, raises speed, scrolls the
 * Track and spawns bot cars, while OnGUI draws the buttons and the record, distance and speed
 * counters. A crash reported by Car ends the game and may save a new record through TheMemory;
 * after that, ReInit must run before Play.
 */
using UnityEngine;
using System;

public class _game : MonoBehaviour {
	Car[] Player;
	GlobalData glData;
	
	private egGameMode gameMode = egGameMode.egPause;
	public egGameMode GameMode{
		get{return gameMode;}
	}
    private System.Random random = new System.Random();
	private float delayNextCar = 2;
	private float gameTime;
	public float GameTime{
		get{return gameTime;}
	}
	private float playerProgress;
	private float speed;
	private int memoryProgress;
	private Track Road;
	
	private float nextCar = 2,nextIncSpeed = 5,next100 = 100;
	private TheMemory Memory = new TheMemory();
	
	Texture2D[] txtrNumber;
	Texture2D txtrExit;
	Texture2D txtrMenu;
	Texture2D txtrStart;
	Texture2D txtrSpeed;
	Texture2D txtrProgres;
	Texture2D txtrMaxProgres;
	private audioControl audio;
	
    void Awake() {
		glData = GetComponent<GlobalData>();
		Road = GetComponent<Track>();
		Player = new Car[2];
		Player[0] = glData.CreateCar();
		Player[0].tag = "Player";
		Player[0].isPlayer = true;
		// The player car gets a solid collider so the bot cars' triggers fire on it.
		Player[0].GetComponent<BoxCollider>().isTrigger = false;
		audio = Camera.mainCamera.GetComponent<audioControl>();
//textures
		txtrExit = Resources.Load("textures/Exit") as Texture2D;
		txtrMenu = Resources.Load("textures/Menu") as Texture2D;
		txtrStart = Resources.Load("textures/Start") as Texture2D;
		txtrSpeed = Resources.Load("textures/Speed") as Texture2D;
		txtrProgres = Resources.Load("textures/Progress") as Texture2D;
		txtrMaxProgres = Resources.Load("textures/Max_Progress") as Texture2D;
		txtrNumber = new Texture2D[10];
		for(int i=0; i<txtrNumber.Length; i++){
			txtrNumber[i] = Resources.Load("textures/"+i) as Texture2D;
		}
//last
	gameTime = 0;
	// If nothing is saved or the text is not a number, TryParse leaves memoryProgress at 0.
	int.TryParse(Memory.LoadResult(), out memoryProgress);
	}

	void Update () {
		if(GameMode == egGameMode.egGame){
			gameTime+=Time.deltaTime;
			playerProgress += speed*Time.deltaTime;
			if(playerProgress > next100) OnNext100();
			// After 5 s, speed rises by one every 2 s up to 30, and each rise cuts the spawn delay
			// by 0.05, so twenty rises take it from 2 s to 1 s.
			if(nextIncSpeed < GameTime && speed <30){
				speed++;
				nextIncSpeed = GameTime + 2;
				delayNextCar -=0.05f;
			}
			// speed starts at 0 before any ReInit, so this lifts it to the minimum of 10 on the
			// first game frame.
			if(speed < 10) speed = 10;
			Road.SetPosition(speed);//перемещаем дороту
			if(nextCar<GameTime){//перемещаем машинки
				// random.Next excludes its upper bound, so only 9 passes here: a one-in-ten
				// chance, past 700 distance, of a pair of cars, one at x -6..-2 and one at 1..5.
				if(random.Next(0,10)>8 && playerProgress>700){//пару машинок вреймя
					Road.AddCar(random.Next(-6,-1));
					Road.AddCar(random.Next(1,6));
				}else{
					Road.AddCar(random.Next(-6,6));
				}
				nextCar = GameTime + delayNextCar;
			}
		}
		InputControl();
	}
	/// <summary>
	/// Draws up to four digits right-aligned x pixels from the right edge; for 345 with x 10 and w
	/// 15, the digits start at width-55, -40 and -25, and values of 10000 or more draw nothing.
	/// </summary>
	void DrawNumber(int x, int y, int w, int h,  int val){
		if(val<10){
			GUI.DrawTexture(new Rect(Screen.width-x-w,y,w,h), txtrNumber[val]);
		}else if(val<100){
			GUI.DrawTexture(new Rect(Screen.width-x-w*2,y,w,h), txtrNumber[val/10]);
			GUI.DrawTexture(new Rect(Screen.width-x-w,y,w,h), txtrNumber[val%10]);
		}else if(val<1000){
			GUI.DrawTexture(new Rect(Screen.width-x-w*3,y,w,h), txtrNumber[val/100]);
			GUI.DrawTexture(new Rect(Screen.width-x-w*2,y,w,h), txtrNumber[val/10%10]);
			GUI.DrawTexture(new Rect(Screen.width-x-w,y,w,h), txtrNumber[val%10]);
		}else if(val<10000){
			GUI.DrawTexture(new Rect(Screen.width-x-w*4,y,w,h), txtrNumber[val/1000]);
			GUI.DrawTexture(new Rect(Screen.width-x-w*3,y,w,h), txtrNumber[val/100%10]);
			GUI.DrawTexture(new Rect(Screen.width-x-w*2,y,w,h), txtrNumber[val/10%10]);
			GUI.DrawTexture(new Rect(Screen.width-x-w,y,w,h), txtrNumber[val%10]);
		}
	}
    void OnGUI() {
		if(gameMode == egGameMode.egPause || gameMode == egGameMode.egGameOver){//при паузе и оконьании игры - кнопка качала
			if(GUI.Button(new Rect(Screen.width/2-100, Screen.height/3-70, 200,80), txtrStart, GUIStyle.none)){		
				OnClick();
				if(gameMode == egGameMode.egPause)Play(); //пауза 
				else if (gameMode == egGameMode.egGameOver){//конец игры
					// ReInit sets the mode back to egPause, and the following Play switches it to
					// egGame.
					ReInit();
					Play(); 
				}
			}
			if(GUI.Button(new Rect(Screen.width/2-100, Screen.height/3+30, 200,80), txtrExit, GUIStyle.none)){
				OnClick();
				Application.Quit();
			}
		}
		if(GUI.Button(new Rect(3,3,100,40), txtrMenu, GUIStyle.none))//кнопки паузы и включить - выкл
		{
			OnClick();
			if(gameMode == egGameMode.egPause)Play();
			else if(gameMode == egGameMode.egGame)Pause();
		}
//on bord
		GUI.DrawTexture(new Rect(Screen.width-210,0,210,25), txtrMaxProgres);
		DrawNumber(10,24,15,30, memoryProgress);
		
		GUI.DrawTexture(new Rect(Screen.width-125,48,125,25), txtrProgres);
		int playerResult = Mathf.RoundToInt(playerProgress);
		DrawNumber(10,68,15,30, playerResult);
		
		GUI.DrawTexture(new Rect(Screen.width-75,94,75,25), txtrSpeed);
		DrawNumber(10,115,15,30, (int)speed);
		
    }
	void ReInit(){//рестарт игры
		next100 = 100;
		gameTime = 0;
		playerProgress = 0;
		speed = 10;
		Road.ClearCar();
		gameMode = egGameMode.egPause;
		delayNextCar = 2;
		nextCar = GameTime + delayNextCar;
		nextIncSpeed = GameTime + 5;
		Player[0].Clear();
	}
	void Pause(){
		gameMode = egGameMode.egPause;
		OnPause();
	}
	void Play(){
		gameMode = egGameMode.egGame;
		OnStart();
	}
	
	void InputControl(){//управление машинкой с клавы
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
			// Lane changes are accepted in every mode, but Car.Move only runs in egGame, so a
			// press made during a pause is carried out on resume.
			Player[0].Left();
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
			Player[0].Right();
        }
		if (Input.GetKeyUp(KeyCode.Escape))//выход в меню\пауза
        {
			if(gameMode == egGameMode.egGame)Pause();
        }
		// This fires every frame while the button is held, and because Car ignores new steps until
		// the current one ends, holding it repeats the lane change.
		if (Input.GetMouseButton(0)){
			Ray r = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(r, out hit)){
				if(hit.collider.tag=="button"){
					if(hit.collider.name == "left"){
						Player[0].Left();
					}
					if(hit.collider.name == "right"){
						Player[0].Right();
					}
				}
			}
		}
	}
//event func
	public void OnCarCollision(){//авария(попал под если на игрока)
		gameMode = egGameMode.egGameOver;//конец иргы
		audio.PlayAudio(2);
		int playerResult = Mathf.RoundToInt(playerProgress);
		// Only a result above the stored record replaces it, both in the field and in PlayerPrefs.
		if(memoryProgress<playerResult){//сохранени рекорда
			memoryProgress = playerResult;
			Memory.SaveResult(playerResult);
		}		
		audio.PlayAudioBg(false);
	}
	void OnStart(){//управление звуком
		audio.PlayAudioBg(true);
	}
	void OnPause(){
		audio.PlayAudioBg(false);
	}
	void OnClick(){//клик на меню
		audio.PlayAudio(0);
	}
	void OnNext100(){//каждый 100м пройденного пужка - да и нет ))
		audio.PlayAudio(1);
		// The threshold advances by 100 per call, and Update calls this at most once a frame.
		next100+=100;
	}
}
