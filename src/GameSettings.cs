/*
 * Keeps player options and a best-score list as XML files in a Content folder beside the running
 * assembly. GetFilePath anchors the settings path to the assembly's directory, and
 * GetHighScoresPath puts highscores.lst in that same folder. LoadGameSettings reads the settings
 * whole and falls back to defaults on an unreadable file. SaveGameSettings rewrites them whole,
 * and SaveGameSetting chains the two.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Xml.Serialization;

namespace GeometryGame
{
	public class GameSettings
	{
		public readonly String GameSettingsFilename = "settings.lst";
		/// <summary>
		/// Relative to the assembly's folder, not the working directory; GetFilePath does the
		/// combining.
		/// </summary>
		private static string GameSettingsPath = Path.Combine("Content", "settings.lst");

		public class GameSettingsData
		{
            public bool PlayMusic;
            public bool PlaySounds;
            public int Language;
			/// <summary>
			/// XmlSerializer needs this parameterless constructor and runs it before reading, so a
			/// field absent from the file keeps the default set here.
			/// </summary>
			public GameSettingsData()
			{
                PlayMusic = true;
                PlaySounds = true;
                Language = (int)Languages.Greek; 
			}
		}

		/// <summary>
		/// One line of the best scores, kept in a file beside settings.lst.
		/// </summary>
		public class HighScore
		{
			public string Name;
			public int Score;
		}

		internal void Initialize()
		{
			String settingsPath = GetFilePath();
			if (!File.Exists(settingsPath))
			{
				SaveGameSettings(new GameSettingsData());
			}
		}

		public static void SaveGameSettings(GameSettingsData data)
		{
			String settingsPath = GetFilePath();

			// FileMode.Create truncates any old file. The open is outside the try, so an open
			// failure reaches the caller, while a serializer failure is caught and ignored.
			FileStream fs = File.Open(settingsPath, FileMode.Create);
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(GameSettingsData));
				serializer.Serialize(fs, data);
			}
			catch
			{ }
			finally
			{
				fs.Close();
			}
		}

		private static string GetFilePath()
		{
			string exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			return Path.Combine(exePath, GameSettingsPath);
		}

		public static GameSettingsData LoadGameSettings()
		{
			String settingsPath = GetFilePath();

			// An empty or malformed file throws in Deserialize and yields a default
			// GameSettingsData.
			FileStream fs = File.Open(settingsPath, FileMode.OpenOrCreate, FileAccess.Read);
			GameSettingsData data;
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(GameSettingsData));
				data = (GameSettingsData)serializer.Deserialize(fs);
			}
			catch
			{
				data = new GameSettingsData();
			}
			finally
			{
				fs.Close();
			}
			return data;
		}

		internal static List<HighScore> LoadHighScores()
		{
			// A missing or unreadable file gives an empty list.
			try
			{
				using (FileStream fs = File.OpenRead(GetHighScoresPath()))
					return (List<HighScore>)new XmlSerializer(typeof(List<HighScore>)).Deserialize(fs);
			}
			catch
			{
				return new List<HighScore>();
			}
		}

		internal static void SaveHighScores(List<HighScore> highScores)
		{
			// No catch here: an open or write failure propagates to the caller.
			using (FileStream fs = File.Open(GetHighScoresPath(), FileMode.Create))
				new XmlSerializer(typeof(List<HighScore>)).Serialize(fs, highScores);
		}

		private static string GetHighScoresPath()
		{
			return Path.Combine(Path.GetDirectoryName(GetFilePath()), "highscores.lst");
		}

		internal void SaveGameSetting(bool playMusic, bool playSounds, int language)
		{
			GameSettingsData data = LoadGameSettings();
			//change the values
			data.PlayMusic=playMusic;
			data.PlaySounds=playSounds;
			data.Language=language;
			SaveGameSettings(data);
		}
	}
}
