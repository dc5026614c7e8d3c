using System;
using System.Reflection;
using System.IO;
using System.Xml.Serialization;

namespace GeometryGame
{
	public class GameSettings
	{
		public readonly String GameSettingsFilename = "settings.lst";
		private static string GameSettingsPath = "\\content\\settings.lst";

		/// <summary>
		/// XmlSerializer needs this public type, its public fields and the parameterless
		/// constructor. A field missing from the file keeps its default set here.
		/// </summary>
		public class GameSettingsData
		{
            public bool PlayMusic;
            public bool PlaySounds;
            public int Language;
			public GameSettingsData()
			{
                PlayMusic = true;
                PlaySounds = true;
                Language = 1; 
			}
		}

		internal void Initialize()
		{
			String settingsPath = GetFilePath();
			// An existing file is left as it is, even if it cannot be read.
			if (!File.Exists(settingsPath))
			{
				SaveGameSettings(new GameSettingsData() {PlayMusic=true,PlaySounds=true,Language=1});
			}
		}

		public static void SaveGameSettings(GameSettingsData data)
		{
			String settingsPath = GetFilePath();

			// FileMode.Create truncates the file first. A failed serialization therefore leaves an
			// empty or partial file, which LoadGameSettings reads as defaults.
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
			String settingsPath = exePath + GameSettingsPath;
			return settingsPath;
		}

		public static GameSettingsData LoadGameSettings()
		{
			String settingsPath = GetFilePath();

			FileStream fs = File.Open(settingsPath, FileMode.OpenOrCreate, FileAccess.Read);
			GameSettingsData data;
			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(GameSettingsData));
				// A missing, empty or malformed file falls back to the defaults: music and sounds
				// on, Language 1.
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
