/*
 * Stores the best score in PlayerPrefs as a string under a key built as name_param_version, here
 * tetrocar_result_1, so reads and writes both go through getKey.
 */
using UnityEngine;

 public class TheMemory {
	private string NAME = "tetrocar";
    private string VERSION = "1";
	
	
	private void SaveToMemoryByParam(string parametr, string value) {
		PlayerPrefs.SetString(parametr, value);
    }

    private string LoadFromMemoryByParam(string parametr) {
        return PlayerPrefs.GetString(parametr).Trim();
    }
	public string LoadResult() {
        return LoadFromMemoryByParam(getKey("result"));
    }
	public void SaveResult(int Score) {
        SaveToMemoryByParam(getKey("result"), Score.ToString());
    }
    private string getKey(string parametr) {
        return NAME + "_" + parametr + "_" + VERSION;
    }
}
