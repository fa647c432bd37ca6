/*
 * Wraps an XACT audio setup behind static methods: Initialize loads the engine, wave bank and
 * sound bank and looks up the "Music" and "Sfx" categories, and every other method relies on that
 * having run first. Sounds enum values map to cue names through the cueNames array. Update must be
 * called regularly to advance the engine. The sound bank can be disposed and reloaded on its own,
 * without touching the engine or wave bank.
 */
using Microsoft.Xna.Framework.Audio;

namespace Pong
{
	class Sound
	{
		public static int MusicVol = 50;
		public static int SFXVol = 50;
		
		private static int counterPlay = 0;
		private static int counterPlayCue = 0;
		private static int counterStop = 0;

		private static AudioEngine engine;
		private static WaveBank wavebank;
		private static SoundBank soundbank;
		private static AudioCategory musicCategory,sfxCategory;

		/// <summary>
		/// Play and PlayCue index this array with (int)sound, so each enum value must sit at its
		/// own position here.
		/// </summary>
		private static string[] cueNames =
		{
		"ballhit01", "ballhit02","ballhitsolid","ballexplode","ahhgirl",
		"ballhitball1","levelstartditty","foghorn","alienpop","alienappear01",
		"alienappear2","specialgirl","boocrowd","batdirchange", "mus_saxy_french_19",
		"mus_very_scary_59","mus_analysis","mus_child's_play","mus_ouch_15",
		"mus_scapala_22","mus_analog_boys_34","mus_look_out_57","cheerscrowd",
		"midlevelditty","multistart","wowscored"
		};

		/// <summary>
		/// Returns the cue so the caller can later pass it to Stop, unlike PlayCue, which keeps no
		/// handle.
		/// </summary>
		public static Cue Play(Sounds sound)
		{
			counterPlay++;
			Cue cue = soundbank.GetCue(cueNames[(int)sound]);
			cue.Play();
			return cue;
		}

		public static void PlayCue(Sounds sound)
		{
			counterPlayCue++;
			soundbank.PlayCue(cueNames[(int)sound]);
		}

		public static void Update()
		{
			engine.Update();
		}

		public static void Stop(Cue cue)
		{
			counterStop++;
			cue.Stop(AudioStopOptions.Immediate);
		}

		public static void Initialize()
		{
			engine=new AudioEngine("content/audio/pong.xgs");
			wavebank=new WaveBank(engine,"content/audio/pongwavbank.xwb");
			soundbank=new SoundBank(engine,"content/audio/pongsoundbank.xsb");

			musicCategory = engine.GetCategory("Music");
			sfxCategory = engine.GetCategory("Sfx");
		}

		public static void SetVolumes(int _svol, int _mvol)
		{
			// Scales 0–100 style settings by 0.02, so 50 gives 1.0f and 100 gives 2.0f; note that
			// the sfx value comes first.
			musicCategory.SetVolume((float)(_mvol * .02));
			sfxCategory.SetVolume((float)(_svol * .02));
		}

		public static void Shutdown()
		{
			// Both banks were created from the engine, so they are disposed before it.
			soundbank.Dispose();
			wavebank.Dispose();
			engine.Dispose();
		}

		public static void ShutSoundBankDown()
		{
			soundbank.Dispose();
			// The menu's music cue reference is cleared together with the bank.
			Program.game.GameMenu.MusicCue = null;
		}
		
		public static void OpenSoundBankUp()
		{
			// Reuses the engine from Initialize.
			soundbank=new SoundBank(engine,"content/audio/pongsoundbank.xsb");
		}
	}
}
