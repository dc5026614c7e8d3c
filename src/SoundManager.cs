/*
 * Loads three sound effects and a background song once, then plays them only when the game's sound
 * or music setting allows. Looping is done by hand: IfSongIsOverRepeatIt adds up elapsed time and
 * restarts the song once the sum passes a fixed length. PauseMusic and ResumeMusic mute instead of
 * stopping. Load and play failures are caught and ignored, so a missing asset gives silence.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace GeometryGame
{
	public static class SoundManager
	{
		private static SoundEffect applauseSound,failureSound,gameOverSound;
		/// <summary>
		/// Restart threshold of 10 min 20 s of summed time, not read from the song.
		/// </summary>
		private static TimeSpan songDuration = new TimeSpan(0, 10, 20);
		private static TimeSpan timepassed = TimeSpan.Zero;
		private static Song backgroundMusic;
		public static void Initialize(ContentManager content)
		{
			try
			{
				// load soundeffects
				applauseSound = content.Load<SoundEffect>("Sounds\\applause");
				failureSound = content.Load<SoundEffect>("Sounds\\false");
				gameOverSound = content.Load<SoundEffect>("Sounds\\gameOver");
				backgroundMusic = content.Load<Song>("Sounds\\Background");

			}
			catch (Exception)
			{}
		}
		public static void PlayApplause()
		{
			// play applause
			try
			{
				if (GeometryGame.playSoundsSetting)
					applauseSound.Play();
			}
			catch
			{ }
		}
		public static void PlayFailure()
		{
			// play failure sound (answer was not correct)
			try
			{
				if (GeometryGame.playSoundsSetting)
					failureSound.Play();
			}
			catch
			{ }
		}
		public static void PlayGameOver()
		{
			try
			{
				if (GeometryGame.playSoundsSetting)
					gameOverSound.Play();
			}
			catch
			{ }
		}
		public static void PlayBackgroundMusic()
		{
			// play music (loop infinity)
			try
			{
				if (GeometryGame.playMusicSetting)
				{
					// Resetting the count here starts a new period for IfSongIsOverRepeatIt.
					timepassed = TimeSpan.Zero;
					MediaPlayer.Play(backgroundMusic);
				}
			}
			catch
			{ }
		}
		internal static void IfSongIsOverRepeatIt(int tenthsPassed)
		{
			// simulate the 'for infinity' effect
			// Each call adds tenthsPassed × 100 ms to the count, so an argument of 5 adds 0.5 s.
			timepassed += TimeSpan.FromMilliseconds(tenthsPassed * 100);
			// Strictly greater: with tenthsPassed 1 per call, the 6201st call passes the 6200
			// tenths of 10:20 and restarts.
			if (timepassed > songDuration)
			{
				//stop
				MediaPlayer.Stop();
				
				PlayBackgroundMusic();
				
			}
		}
		public static void PauseMusic()
		{
			// mute music
			try
			{
				// Muting leaves the song and its play position running.
				MediaPlayer.IsMuted = true;
			}
			catch
			{ }
		}
		public static void ResumeMusic()
		{
			// unmute music
			try
			{
				if (GeometryGame.playMusicSetting)
				{
					MediaPlayer.IsMuted = false;
				}
			}
			catch
			{ }
		}
	}
}
