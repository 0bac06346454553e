using UnityEngine;

/// <summary>
/// Expects two AudioSources: the first plays effects, the second (Ambient) plays music.
/// </summary>
public class Sounds_Controller : MonoBehaviour
{
    public AudioClip[] Laugh; 	    //banging effect
    public AudioClip[] Hit;         //Ouch effect
    public AudioClip[] Screech;     //Tyre screech
	public AudioClip Bulp;			//Exclamation mark effect
	public AudioClip Buy;			//Buy effect
	public AudioClip Button;		//Button effect
	public AudioClip Crash;			//Slider effect
	public AudioClip[] MusicLoop;	//Looped background music;
	AudioSource Ambient;			
	public int AmbientID = -1;
	// Use this for initialization
	void Start () {
		Global_Controller.Sounds = this;
		GetComponent<AudioSource>().velocityUpdateMode = AudioVelocityUpdateMode.Fixed;
	}
	/// <summary>
	/// Sets the sound volume.
	/// </summary>
	/// <param name="vol">Volume.</param>
	public void SetSoundVolume(float vol)
	{
		GetComponent<AudioSource>().volume = vol;
	}
	/// <summary>
	/// Sets the music volume.
	/// </summary>
	/// <param name="vol">Volume.</param>
	public void SetMusicVolume(float vol)
	{
		if (Ambient == null)
		{
			// Index 1 is the second AudioSource.
			Ambient = GetComponents<AudioSource>()[1];
		}
		Ambient.velocityUpdateMode = AudioVelocityUpdateMode.Fixed;
		Ambient.volume = vol;
	}
	/// <summary>
	/// Plays the laugh sound.
	/// </summary>
	public void PlayLaugh()
    {
        GetComponent<AudioSource>().PlayOneShot(Laugh[Random.Range(0, Laugh.Length)]);
    }
	/// <summary>
	/// Plays the exclamation mark effect.
	/// </summary>
	public void PlayBulp()
	{
        GetComponent<AudioSource>().PlayOneShot(Bulp);
	}
	/// <summary>
	/// Plays the hit sound.
	/// </summary>
    public void PlayHit()
    {
        GetComponent<AudioSource>().PlayOneShot(Hit[Random.Range(0, Hit.Length)]);
    }
	/// <summary>
	/// Plays the screech sound.
	/// </summary>
    public void PlayScreech()
    {
		// Half the volume for this one shot only.
        GetComponent<AudioSource>().PlayOneShot(Screech[Random.Range(0, Screech.Length)], 0.5f);
    }
	/// <summary>
	/// Plays the buy sound.
	/// </summary>
    public void PlayBuy()
    {
        GetComponent<AudioSource>().PlayOneShot(Buy);
    }
	/// <summary>
	/// Plays the button sound.
	/// </summary>
	public void PlayButton()
	{
		GetComponent<AudioSource> ().PlayOneShot(Button);
	}
	/// <summary>
	/// Plays the crash sound.
	/// </summary>
	public void PlayCrash()
	{
		GetComponent<AudioSource> ().PlayOneShot(Crash);
	}
	/// <summary>
	/// Plays the music.
	/// </summary>
	/// <param name="music">Music.</param>
	public void PlayMusic(int music)
	{
		// Calling again with the current index does not restart the track; an out-of-range index
		// is ignored.
		if (AmbientID != music && MusicLoop.Length > music)
		{
			AmbientID = music;
			Ambient = GetComponents<AudioSource>()[1];
			Ambient.clip = MusicLoop[music];
            // Odd indices loop. Even ones play once, so Global_Controller's Update moves on to the
            // next index when they end.
            Ambient.loop = music%2 == 1;
			Ambient.Play ();
		}
	}
	/// <summary>
	/// Returns true if the music is playing.
	/// </summary>
	/// <returns><c>true</c>, if the music is playing <c>false</c> otherwise.</returns>
	public bool IsPlaying()
	{
		// Ambient is set only by SetMusicVolume or PlayMusic, so call one of them first.
		return Ambient.isPlaying;
	}
}
