using UnityEngine;
using UnityEngine.UI;

public class FPSScript : MonoBehaviour {
	// Variables used for measuring the FPS rate.
	private int m_frameCounter = 0;
	private float m_timeCounter = 0.0f;
	private float m_lastFramerate = 0.0f;
	public float m_refreshTime = 0.5f;
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(m_timeCounter < m_refreshTime) {
			m_timeCounter += Time.deltaTime;
			m_frameCounter++;
		}
		else {
			//This code will break if you set your m_refreshTime to 0, which makes no sense. 
			m_lastFramerate = m_frameCounter/m_timeCounter;
			m_frameCounter = 0;
			m_timeCounter = 0.0f;
		}
		
		GameObject.Find("FPSText").GetComponent<Text>().text = "" + m_lastFramerate.ToString("f1");
	}
}
