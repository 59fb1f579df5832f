/*
 * Loads an AudioClip from Resources by path and sets it on this object's AudioSource, adding a
 * source if there is none. Rolloff is linear between 1 and 50 units. playTheSound then plays the
 * clip that was set.
 */
using UnityEngine;

public class PlayerSound : MonoBehaviour {

	private AudioSource source;

	void Start () {
	
	}

	/**
	 * 设置播放对象
	 * */
	public void setSound(string url){
		AudioClip clip = (AudioClip)Resources.Load(url,typeof(AudioClip));
		PlayAudioClip(clip);
	}
	
	
	/// <summary>  
	/// 设置音频片段。  
	/// </summary>  
	/// <param name="clip">音频剪辑。</param>  
	private void PlayAudioClip(AudioClip clip)
	{
		
		// If the load fails, source and its clip stay as they were.
		if (clip == null) return;
		
		// 查找 AudioSource 组件，如果没有则创建一个。  
		source = (AudioSource)this.GetComponent("AudioSource");
		if (source == null)
		{
			source = this.gameObject.AddComponent<AudioSource>();
		}
		
		// 设置音频剪辑  
		source.clip = clip;
		
		
		// 设置最小和最大的鸣响距离。  
		source.minDistance = 1f;
		source.maxDistance = 50f;
		
		// 声音尽可能以声源位置直线传播到远程玩家，而不是扬声器的旋转的声道。  
		source.rolloffMode = AudioRolloffMode.Linear;
		
		// 设置与监听器的声音源位置的位置 。 
		source.transform.position = this.transform.position;  
	}
	
	public void playTheSound(){
		// source is assigned only in PlayAudioClip, so a setSound call that loaded a clip must
		// come first.
		source.Play ();
	}
	void Update () {
	
	}
}
