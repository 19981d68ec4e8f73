/*
 * Keeps stage-clear flags for 128 stages and a score in static fields shared by all instances.
 * Start resets the flags, marks stage 0 cleared, and loads "StageClear" and "Score" if a saved
 * stage array exists. OnSave writes both back.
 */
using UnityEngine;

public class SaveData : MonoBehaviour {
	public static bool[] ClearData = new bool[128];
	public static int score = 0;
	
	void Start () {
		//初期化		
		for (int i = 0; i < 128; i++) {
			ClearData [i] = false;
		}
		//一つ目はあけておく
		ClearData [0] = true;

		if (CheckSaveData () == true) {
			OnLoad ();
		}
	}
	
	void Update () {
	}

	public bool CheckSaveData (){
		bool[] tmp = Load.LoadBoolArray ("StageClear");
		if (tmp == null) {
			return false;
		}

		// Only the "StageClear" array decides whether a save exists.
		return true;
	}


	public void OnLoad (){
		// ClearData becomes the loaded array, so its length and stage 0 flag come from the save
		// rather than from Start.
		ClearData=Load.LoadBoolArray ("StageClear");
		score = Load.LoadInt ("Score");

	}

	public void AddScore(int add){
		score +=add;

	}
	
	public void SetClearStage(int no){
		ClearData [no] = true;
	}

	public bool GetClearStage(int no){
		return ClearData [no];
	}



	public void OnSave(){
		Save.SaveBoolArray ("StageClear", ClearData);
		Save.SaveInt ("Score", score);
		
	}


}
