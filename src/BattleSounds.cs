/*
 * Plays battle sound effects through pools of AudioSource components that Awake adds to this game
 * object. Laser, explosion and ship-start sounds each cycle through four sources in turn, so a new
 * play does not cut off one still sounding. The big cannon uses a single source. The play methods
 * rely on Awake having run first, because the pools are null until then.
 */
using UnityEngine;

public class BattleSounds : MonoBehaviour {

	public float volume;

	public AudioClip laserShootClip;
	public AudioClip explosion;
	public AudioClip shipStart;
	public AudioClip bigCannonClip;

	private AudioSource[] laserSources;
	private AudioSource[] explosionSources;
	private AudioSource[] shipStarts;

	private AudioSource bigCannonSource;

	private int currentLaserSource = 0;
	private int currentExplSource = 0;

	private int shipStartSource = 0;
	
	
	public void playShipStart() {
		// Post-increment plays the current source and then advances the index, which wraps to 0
		// after the last one; with 4 sources the order is 0, 1, 2, 3, 0.
		shipStarts[shipStartSource++].Play();
		if (shipStartSource >= shipStarts.Length) {
			shipStartSource = 0;
		}
	}
	
	public void laserShoot() {
		laserSources[currentLaserSource++].Play();
		if (currentLaserSource >= laserSources.Length) {
			currentLaserSource = 0;
		}
	}
	
	public void explode() {
		explosionSources[currentExplSource++].Play();
		if (currentExplSource >= explosionSources.Length) {
			currentExplSource = 0;
		}
	}
	
	private AudioSource generateAudioSources(AudioClip clip, float vol) {
		AudioSource a = (AudioSource) gameObject.AddComponent (typeof(AudioSource));
		
		a.clip = clip;
		a.mute = false;
		a.bypassEffects = false;
		a.playOnAwake = false;
		a.loop = false;
		a.volume = vol;
		return a;
	}
	
	/// <summary>
	/// Builds the pool by calling the single-source overload once per slot, so every source shares
	/// the same clip and volume.
	/// </summary>
	private AudioSource[] generateAudioSources(AudioClip clip, int sourcesNumber, float vol) {
		AudioSource[] arr = new AudioSource[sourcesNumber];
		for (int i = 0; i < arr.Length; i++) {
			arr[i] = generateAudioSources(clip, vol);
		}
		return arr;
	}

	public void bigCannonShoot() {
		bigCannonSource.Play ();
	}

	// Use this for initialization
	void Awake () {
		// Only the laser volume comes from the inspector field; the other three volumes are fixed
		// here.
		laserSources = generateAudioSources(laserShootClip, 4, volume);
		explosionSources = generateAudioSources(explosion, 4, 1f);
		shipStarts = generateAudioSources(shipStart, 4, 0.4f);
		bigCannonSource = generateAudioSources(bigCannonClip, 0.8f);
	}
	
	// Update is called once per frame
	void Update () {

	}
}
