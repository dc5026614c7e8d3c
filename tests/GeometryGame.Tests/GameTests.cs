/*
 * Drives GeometryGame directly: Start saves a settings file, and StartSaved builds a game and runs
 * one frame so Initialize has read the files on disk. Tests then call Click, UpdateRound and
 * TypeName without real input. Settings and high scores stay on disk between games, so several
 * tests start a second game with StartSaved to check what the first one wrote.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

// Every game shares MonoGame's window and the files beside the program.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GeometryGame
{
	public class GameTests
	{
		/// <summary>
		/// Tests delete or overwrite this file to reach the missing and invalid cases.
		/// </summary>
		private static readonly string SettingsPath = Path.Combine(AppContext.BaseDirectory, "Content", "settings.lst");

		private static GeometryGame Start(bool playMusic = true, bool playSounds = true, int language = 0)
		{
			GameSettings.SaveGameSettings(new GameSettings.GameSettingsData { PlayMusic = playMusic, PlaySounds = playSounds, Language = language });
			return StartSaved();
		}

		private static GeometryGame StartSaved()
		{
			GeometryGame game = new GeometryGame();
			// One frame is enough for Initialize to have read the settings and high scores.
			game.RunOneFrame();
			return game;
		}

		private static void Click(GeometryGame game, Rectangle rect)
		{
			// Clicks the center of a rectangle, which always lies inside it.
			game.Click(rect.Center);
		}

		private static GeometryGame StartRound()
		{
			GeometryGame game = Start();
			// Row 0 on the menu starts a round.
			Click(game, GeometryGame.Row(0));
			return game;
		}

		[Fact]
		public void StartReadsSettingsAndWritesDefaultsWhenMissing()
		{
			using (GeometryGame game = Start(false, true, 0))
			{
				Assert.Equal("Start", game.Text(0));
				Assert.False(GeometryGame.playMusicSetting);
				Assert.True(GeometryGame.playSoundsSetting);
			}
			// With the file gone, the game falls back to defaults: Greek texts, with language 1
			// written to a new file.
			File.Delete(SettingsPath);
			using (GeometryGame game = StartSaved())
			{
				Assert.Equal("'Εναρξη", game.Text(0));
				Assert.Contains("<Language>1</Language>", File.ReadAllText(SettingsPath));
			}
		}

		[Fact]
		public void InvalidSettingsFileStartsWithDefaults()
		{
			// Unreadable content is expected to give the same defaults as a missing file, language
			// 1 with music on.
			File.WriteAllText(SettingsPath, "not xml");
			using (GeometryGame game = StartSaved())
			{
				Assert.Equal(1, game.language);
				Assert.True(GeometryGame.playMusicSetting);
			}
		}

		[Fact]
		public void EqualPiecesScoreAndEveryFifthMatchRaisesTheLevel()
		{
			using (GeometryGame game = StartRound())
			{
				// Each pass puts equal cards in slots 0 and 7 and clicks both. Matches 1 to 5 at
				// level 1 add 10 each, 50 in all, and the fifth raises the level, so the sixth
				// adds 20 for a total of 70.
				for (int match = 1; match <= 6; match++)
				{
					game.board[0].SetCard("7");
					game.board[7].SetCard("7");
					Click(game, GeometryGame.CardRect(0));
					Click(game, GeometryGame.CardRect(7));
				}
				Assert.Equal(2, game.level);
				Assert.Equal(5 * 10 + 20, game.score);
				// Both slots end holding the empty piece, which these tests write as "10".
				Assert.Equal("10", game.board[0].CardNumber);
				Assert.Equal("10", game.board[7].CardNumber);
			}
		}

		[Fact]
		public void UnequalPiecesAreDeselectedAndEmptySlotsIgnored()
		{
			using (GeometryGame game = StartRound())
			{
				game.board[0].SetCard("7");
				game.board[1].SetCard("8");
				Click(game, GeometryGame.CardRect(0));
				// Slot 2 was never given a card, so it is still empty and the click leaves slot 0
				// selected; the mismatch that follows clears both.
				Click(game, GeometryGame.CardRect(2));
				Assert.True(game.board[0].Selected);
				Click(game, GeometryGame.CardRect(1));
				Assert.False(game.board[0].Selected || game.board[1].Selected);
				Assert.Equal(0, game.score);
			}
		}

		[Fact]
		public void CardsDropEachIntervalAndLandingOnTheLastEmptySlotEndsTheRound()
		{
			using (GeometryGame game = StartRound())
			{
				// At level 1 the interval is 2 seconds, so 1.9 drops nothing and the extra 0.1
				// reaches it, dropping one card.
				game.UpdateRound(1.9);
				Assert.DoesNotContain(game.fallingCards, card => card != null);
				game.UpdateRound(0.1);
				FallingCard dropped = Array.Find(game.fallingCards, card => card != null);
				int piece = Array.IndexOf(GameCard.CardNumbers, dropped.CardNumber);
				Assert.InRange(piece, 0, GameCard.MaxPlayableBluePieceIndex);
				Assert.NotEqual(GameCard.EmptyPieceIndex, piece);

				for (int i = 0; i < game.board.Length; i++)
				{
					game.board[i].SetCard("7");
					game.fallingCards[i] = null;
				}
				// Every other slot is filled, so slot 23, set to the empty piece, is the last free
				// one. An offset of 5 is expected to land in a single call, and zero seconds adds
				// no drop time.
				game.board[23].SetCard("10");
				game.fallingCards[23] = new FallingCard("15", 5);
				game.UpdateRound(0);
				Assert.Equal("15", game.board[23].CardNumber);
				Assert.Equal(Screen.GameOver, game.screen);
			}
		}

		[Fact]
		public void CardIsCutFromItsFrameOfTheStrip()
		{
			Assert.Equal(new Rectangle(384, 0, 128, 93), new GameCard("15").GetSourceRect());
		}

		private static void Type(GeometryGame game, params Keys[] keys)
		{
			foreach (Keys key in keys)
			{
				// Pressing and then releasing each key makes every press a fresh edge for
				// TypeName, so a repeated key registers each time.
				game.TypeName(new KeyboardState(key));
				game.TypeName(new KeyboardState());
			}
		}

		[Fact]
		public void TypedNamesAreRecordedAndTheBestFiveKept()
		{
			File.Delete(Path.Combine(AppContext.BaseDirectory, "Content", "highscores.lst"));
			using (GeometryGame game = Start(language: 1))
			{
				game.screen = Screen.GameOver;
				game.score = 30;
				// In Greek, A, X, Backspace, B and Enter leave "αβ" and record it at 30.
				Type(game, Keys.A, Keys.X, Keys.Back, Keys.B, Keys.Enter);
				Assert.Equal(Screen.HighScores, game.screen);
				game.SetLanguage(0);
				// Five more records named "z" at 10 to 50 follow, then 60 with an empty name,
				// which gets the English default name. The best five keep "αβ" ahead of the later
				// "z" at 30, and 20 and 10 fall out.
				for (int score = 10; score <= 50; score += 10)
				{
					game.screen = Screen.GameOver;
					game.playerName = "";
					game.score = score;
					// Z is typed without Enter, so RecordScore is called directly.
					Type(game, Keys.Z);
					game.RecordScore();
				}
				game.screen = Screen.GameOver;
				game.playerName = "";
				game.score = 60;
				game.RecordScore();
			}
			using (GeometryGame game = StartSaved())
			{
				Assert.Equal(new[] { "Player1 60", "z 50", "z 40", "αβ 30", "z 30" }, game.highScores.ConvertAll(h => h.Name + " " + h.Score));
			}
		}

		[Fact]
		public void KeyboardGivesShiftedSymbolsAndOneCharacterForAHeldKey()
		{
			// Shift alone types nothing, and Shift with minus gives the shifted symbol. The same
			// state again gives nothing because no key is newly pressed. With A held and B new,
			// only B counts, as β in Greek.
			char key;
			KeyboardState shift = new KeyboardState(Keys.LeftShift);
			KeyboardState shiftMinus = new KeyboardState(Keys.LeftShift, Keys.OemMinus);
			Assert.False(KeyboardHandler.TryConvertKeyboardInput(shift, new KeyboardState(), 0, out key));
			Assert.True(KeyboardHandler.TryConvertKeyboardInput(shiftMinus, shift, 0, out key));
			Assert.Equal('_', key);
			Assert.False(KeyboardHandler.TryConvertKeyboardInput(shiftMinus, shiftMinus, 0, out key));
			Assert.True(KeyboardHandler.TryConvertKeyboardInput(new KeyboardState(Keys.A, Keys.B), new KeyboardState(Keys.A), 1, out key));
			Assert.Equal('β', key);
		}

		[Fact]
		public void LanguageButtonSwitchesTextsAndIsKeptForTheNextStart()
		{
			using (GeometryGame game = Start(language: 0))
			{
				// Menu row 2 opens Settings, where row 3 picks language 1 and saves it at once.
				Click(game, GeometryGame.Row(2));
				Click(game, GeometryGame.Row(3));
				Assert.Equal(" Μενού ", game.Text(7));
			}
			using (GeometryGame game = StartSaved())
			{
				Assert.Equal("'Εναρξη", game.Text(0));
			}
		}

		[Fact]
		public void MusicAndSoundsButtonsAreSavedAndReadBack()
		{
			using (GeometryGame game = Start(true, true))
			{
				Click(game, GeometryGame.Row(2));
				Click(game, GeometryGame.Row(0));
				Click(game, GeometryGame.Row(1));
			}
			// The statics are reset so that the false values read next can only come from the
			// file.
			GeometryGame.playMusicSetting = GeometryGame.playSoundsSetting = true;
			using (GeometryGame game = StartSaved())
			{
				Assert.False(GeometryGame.playMusicSetting);
				Assert.False(GeometryGame.playSoundsSetting);
				// Toggling music and sounds also saves the language, which stays unchanged at 0.
				Assert.Equal(0, game.language);
			}
		}
	}
}
