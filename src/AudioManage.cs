using UnityEngine;

//声音管理类   
public class AudioManage : MonoBehaviour {
	/// <summary>
	/// Attaches the temporary player to the emitter, so the sound follows it and is destroyed early
	/// if the emitter is destroyed first.
	/// </summary>
	public AudioSource Play(AudioClip clip, Transform emitter) {
		return Play (clip, emitter, 1f, 1f);
	}
	
	public AudioSource Play(AudioClip clip, Transform emitter, float volume) {
		return Play (clip, emitter, volume, 1f);
	}
	
	public AudioSource Play(AudioClip clip, Transform emitter, float volume, float pitch) {
		//新建一辅助对象用于播放声音
		GameObject go = new GameObject("Audio: " + clip.name);
		//辅助对象的位置赋值为将要发声物体
		go.transform.position = emitter.position;
		// Parenting after setting the world position keeps the helper at the emitter's origin.
		go.transform.parent = emitter;
		//添加声音组件
		AudioSource source = go.AddComponent<AudioSource>();
				
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.Play();
		//声音结束后销毁辅助对象
		Destroy(go, clip.length / System.Math.Abs(pitch));
		return source;
	}
	
	/// <summary>
	/// 播放某个声音
	/// </summary>
	/// <returns>The play.</returns>
	/// <param name="clip">Clip.</param>
	/// <param name="point">音效播放地点</param>
	public AudioSource Play(AudioClip clip, Vector3 point) {	
		return Play (clip, point, 1f, 1f);
	}
	
	/// <summary>
	/// 播放某个声音
	/// </summary>
	/// <returns>The play.</returns>
	/// <param name="clip">Clip.</param>
	/// <param name="point">音效播放地点</param>
	/// <param name="volume">Volume.</param>
	public AudioSource Play(AudioClip clip, Vector3 point, float volume) {	
		return Play (clip, point, volume, 1f);
	}
	
	/// <summary>
	/// 播放某个声音
	/// </summary>
	/// <returns>The play.</returns>
	/// <param name="clip">Clip.</param>
	/// <param name="point">音效播放地点</param>
	/// <param name="volume">Volume.</param>
	/// <param name="pitch">Pitch.</param>
	public AudioSource Play(AudioClip clip, Vector3 point, float volume, float pitch) {	
		//动态创建游戏物体用于播放声音	
		GameObject go = new GameObject("Audio: " + clip.name);
		go.transform.position = point;
		//动态添加声音源
		AudioSource source = go.AddComponent<AudioSource>();
		
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.Play();
		//delegating the destruction of this new object to the Destroy function.
		Destroy(go, clip.length / System.Math.Abs(pitch));
		return source;
	}

}
