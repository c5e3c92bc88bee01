/*
 * Builds a pool of five bot cars and ninety road segments, then each SetPosition call from _game
 * scrolls both toward negative z, recycling segments and parking cars that pass the player.
 */
using UnityEngine;

public class Track : MonoBehaviour {
	Transform[] ListBox;
	Car[] ListCar;
	GlobalData glData;
	int size = 90;
	Vector3 position;
	
	void Start () {
		glData = GetComponent<GlobalData>();
		ListCar = new Car[5];
		for(int i=0; i<ListCar.Length; i++){
			ListCar[i] = glData.CreateCar();
			position = ListCar[i].transform.position;
			position.z = -10;//прячем далеко за экран
			ListCar[i].transform.position = position;
			ListCar[i].Enabled = false;
		}
		ListBox = new Transform[size];
		
		for(int i=0; i<size; i++){
			ListBox[i] =  ((GameObject)Object.Instantiate(glData.objBox.gameObject)).transform;
			// Even and odd indices share one z, so the segments form 45 left/right pairs at z 0,
			// 2, ..., 88.
			if(i%2==0){//сегменты левой полосы
				ListBox[i].position =  new Vector3(-7.7f, 0.25f, i);
			}else{//сегменты правой полосы
				ListBox[i].position =  new Vector3(7.3f, 0.25f, i-1);
			}
		}
	}
	
	void Update () {}
	public void SetPogress(float pos){}
	public void SetPosition(float speed){
		for(int i=0; i < ListBox.Length; i++){//разворот сегментов
			position = ListBox[i].position;
			position.z -= Time.deltaTime * speed;
			// Adding 90 moves a segment that has passed -5 back to the far end, keeping the
			// 90-unit strip continuous.
			if(position.z < -5){//сегмент ушел вниз - переносим его наверх
				position.z += size;
			}
			ListBox[i].position = position;
		}
		for(int i=0; i<ListCar.Length; i++){//разворачиваем машинки
			if(ListCar[i].Enabled){				
				position = ListCar[i].transform.position;
				position.z -= Time.deltaTime * speed * 0.8f;
				// Disabled cars stay where they stopped until AddCar reuses them.
				if(position.z < -15){//ушла вниз - выключаем ее
					ListCar[i].Enabled = false;
				}
				ListCar[i].transform.position = position;
			}
		}
	}
	/// <summary>
	/// Takes the first idle car and places it 20 units ahead at x = pos; if all five are busy, the
	/// request is dropped.
	/// </summary>
	public void AddCar(float pos){
		for(int i=0; i<ListCar.Length; i++){
			if(!ListCar[i].Enabled){
				position = ListCar[i].transform.position;
				position.z = 20;
				position.x = pos;
				ListCar[i].Enabled = true;
				ListCar[i].transform.position = position;
				break;
			}
		}
	}
	//прячем машинки далеко за границы экрана
	public void ClearCar(){
		for(int i=0; i<ListCar.Length; i++){
			position = ListCar[i].transform.position;
			position.z = -10;
			ListCar[i].transform.position = position;
			ListCar[i].Enabled = false;
		}
	}
}
