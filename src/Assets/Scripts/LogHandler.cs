using UnityEngine;
public class LogHandler : MonoBehaviour {
	string path;

	public LogHandler()
	{
		
	}

	void Awake () {

	}

	/// <summary>
	/// Signature matches Unity's log callback: message text, stack trace and severity.
	/// </summary>
	void logMessage(string condition,string stackTrace,LogType type){
	}
}
