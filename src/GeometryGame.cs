/*
 * Runs a MonoGame matching game in which cards fall into a six by four board and the player clicks
 * two equal cards to clear them, scoring and raising the level, until a card lands on the last
 * empty slot. Update turns a fresh left-button press into Click, which acts according to the
 * current screen. It also drives UpdateRound while playing and TypeName on the game-over screen.
 * Draw renders the same screen from board, fallingCards, score and the loaded texts. Settings and
 * high scores are read in Initialize and saved again each time they change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GeometryGame
{
	/// <summary>
	/// The languages of GameTexts; Greek is 1, as KeyboardHandler and the saved settings take it.
	/// </summary>
	enum Languages { English, Greek }

	/// <summary>
	/// The screens; the first four in the order of the main menu's buttons.
	/// </summary>
	enum Screen { Playing, HighScores, Settings, Credits, Menu, GameOver }

	class GeometryGame : Game
	{
		/// <summary>
		/// The window is the 800 by 480 design size times this.
		/// </summary>
		public static float resolutionMultiplier = 1.5f;
		/// <summary>
		/// Static, so every instance shares them and they keep their values from one game to the
		/// next; Initialize overwrites them from the saved settings.
		/// </summary>
		public static bool playSoundsSetting = true, playMusicSetting = true;
		/// <summary>
		/// The board has 6 columns and 4 rows, 24 slots in all; slot i sits at column i % 6 and row
		/// i / 6, with BoardLeft and BoardTop placing its top-left corner.
		/// </summary>
		private const int BoardColumns = 6, BoardRows = 4, BoardLeft = 24, BoardTop = 160;
		/// <summary>
		/// The card number that marks a slot as empty. NewRound fills the board with it, matched
		/// cards go back to it, and a round ends when no slot holds it.
		/// </summary>
		private static readonly string EmptyPiece = GameCard.CardNumbers[GameCard.EmptyPieceIndex];
		/// <summary>
		/// The button back to the menu, hit-tested by Click and drawn by Draw on every screen
		/// except Menu and GameOver.
		/// </summary>
		private static readonly Rectangle MenuButton = new Rectangle(940, 40, 220, 80);
		private static readonly Vector2 TitleCenter = new Vector2(600, 80);
		private GraphicsDeviceManager graphics;
		private SpriteBatch spriteBatch;
		private SpriteFont font;
		private Texture2D cardStrip, pixel;
		private GameSettings gameSettings = new GameSettings();
		private Random random = new Random();
		private MouseState oldMouse;
		private KeyboardState oldKeyboard;
		/// <summary>
		/// musicTenths keeps the part of a tenth of a second not yet passed to the song clock.
		/// dropSeconds counts time since the last drop and is reset to zero rather than reduced, so
		/// any overshoot is lost.
		/// </summary>
		private double musicTenths, dropSeconds;
		/// <summary>
		/// Matches made this round; every fifth one raises the level.
		/// </summary>
		private int matches;
		internal GameTexts gameTexts;
		internal int language, level, score;
		internal string playerName = "";
		internal Screen screen = Screen.Menu;
		/// <summary>
		/// One card per slot, indexed as in CardRect; its entries are filled by NewRound.
		/// </summary>
		internal GameCard[] board = new GameCard[BoardColumns * BoardRows];
		/// <summary>
		/// The card falling towards each slot of the board, or null.
		/// </summary>
		internal FallingCard[] fallingCards = new FallingCard[BoardColumns * BoardRows];
		/// <summary>
		/// Trimmed to the best five, highest first, each time RecordScore runs.
		/// </summary>
		internal List<GameSettings.HighScore> highScores;

		/// <summary>
		/// The window size is read from the static multiplier here, so changing it only affects
		/// games constructed later; at 1.5 the window is 1200 by 720.
		/// </summary>
		public GeometryGame()
		{
			graphics = new GraphicsDeviceManager(this);
			graphics.PreferredBackBufferWidth = Convert.ToInt32(800 * resolutionMultiplier);
			graphics.PreferredBackBufferHeight = Convert.ToInt32(480 * resolutionMultiplier);
			Content.RootDirectory = "Content";
			IsMouseVisible = true;
		}

		/// <summary>
		/// Loads the saved music, sound and language choices into the fields and texts before
		/// base.Initialize, which in MonoGame goes on to call LoadContent.
		/// </summary>
		protected override void Initialize()
		{
			gameSettings.Initialize();
			GameSettings.GameSettingsData data = GameSettings.LoadGameSettings();
			playMusicSetting = data.PlayMusic;
			playSoundsSetting = data.PlaySounds;
			SetLanguage(data.Language);
			highScores = GameSettings.LoadHighScores();
			base.Initialize();
		}

		protected override void LoadContent()
		{
			spriteBatch = new SpriteBatch(GraphicsDevice);
			font = Content.Load<SpriteFont>("Font");
			cardStrip = Content.Load<Texture2D>("Cards");
			// A 1 by 1 white texture that DrawButton stretches and tints to fill button
			// rectangles.
			pixel = new Texture2D(GraphicsDevice, 1, 1);
			pixel.SetData(new[] { Color.White });
			SoundManager.Initialize(Content);
			SoundManager.PlayBackgroundMusic();
		}

		/// <summary>
		/// Acts only on the press edge of the left button, compared with the state kept from the
		/// previous update, so a held button clicks once.
		/// </summary>
		protected override void Update(GameTime gameTime)
		{
			MouseState mouse = Mouse.GetState();
			if (mouse.LeftButton == ButtonState.Pressed && oldMouse.LeftButton == ButtonState.Released)
				Click(mouse.Position);
			oldMouse = mouse;
			if (screen == Screen.GameOver)
				TypeName(Keyboard.GetState());
			if (screen == Screen.Playing)
				UpdateRound(gameTime.ElapsedGameTime.TotalSeconds);
			// The song's clock counts whole tenths of a second; the rest waits for the next update.
			musicTenths += gameTime.ElapsedGameTime.TotalSeconds * 10;
			// At 60 updates a second each adds about 0.17 tenths, so this passes 0 on most updates
			// and 1 about every sixth.
			SoundManager.IfSongIsOverRepeatIt((int)musicTenths);
			musicTenths -= (int)musicTenths;
			base.Update(gameTime);
		}

		/// <summary>
		/// Replaces gameTexts with a fresh set loaded for the language number cast to Languages,
		/// where 0 is English and 1 is Greek.
		/// </summary>
		internal void SetLanguage(int newLanguage)
		{
			language = newLanguage;
			gameTexts = new GameTexts();
			gameTexts.LoadTexts((Languages)language);
		}

		/// <summary>
		/// Slot numbers index the loaded texts; Draw uses slots 0 to 4 for the menu buttons, in the
		/// same order as Row.
		/// </summary>
		internal string Text(int slot)
		{
			return gameTexts.gameTexts[slot];
		}

		/// <summary>
		/// Five button rows 110 apart, each 400 by 80 at x 400: row 0 spans y 160 to 240 and row 4
		/// spans y 600 to 680. Click finds rows through this same layout, so moving a row moves
		/// both its drawing and its hit area.
		/// </summary>
		internal static Rectangle Row(int row)
		{
			return new Rectangle(400, 160 + row * 110, 400, 80);
		}

		/// <summary>
		/// Slot 7, for example, is column 1 and row 1, so its card sits one card width right of
		/// BoardLeft and one card height below BoardTop.
		/// </summary>
		internal static Rectangle CardRect(int slot)
		{
			return new Rectangle(BoardLeft + slot % BoardColumns * GameCard.CardWidth, BoardTop + slot / BoardColumns * GameCard.CardHeight, GameCard.CardWidth, GameCard.CardHeight);
		}

		internal void Click(Point position)
		{
			// The index of the row under the point, or -1 when there is none. The menu-button
			// check comes first, so on screens that show that button it wins over everything else.
			int row = Enumerable.Range(0, 5).FirstOrDefault(i => Row(i).Contains(position), -1);
			// On the menu, row 0 starts a round and row 4 exits. Rows 1 to 3 are cast straight to
			// Screen, so HighScores, Settings and Credits must stay at 1 to 3 in the enum.
			if (screen != Screen.Menu && screen != Screen.GameOver && MenuButton.Contains(position))
				screen = Screen.Menu;
			else if (screen == Screen.Menu && row == 0)
				NewRound();
			else if (screen == Screen.Menu && row == 4)
				Exit();
			else if (screen == Screen.Menu && row > 0)
				screen = (Screen)row;
			else if (screen == Screen.Playing)
			{
				// Uses the same CardRect as Draw; a click between or outside the cards gives -1
				// and does nothing.
				int slot = Enumerable.Range(0, board.Length).FirstOrDefault(i => CardRect(i).Contains(position), -1);
				if (slot >= 0)
					SelectCard(slot);
			}
			else if (screen == Screen.GameOver && row == 3)
				RecordScore();
			else if (screen == Screen.Settings && row >= 0 && row < 4)
				ChangeSetting(row);
		}

		/// <summary>
		/// Row 0 toggles music, row 1 toggles sounds, and rows 2 and 3 pick language 0 or 1. Every
		/// change saves all three settings together.
		/// </summary>
		private void ChangeSetting(int row)
		{
			if (row == 0)
			{
				playMusicSetting = !playMusicSetting;
				// Turning music on both starts the background music and resumes it, pairing with
				// the PauseMusic call that turns it off.
				if (playMusicSetting)
				{
					SoundManager.PlayBackgroundMusic();
					SoundManager.ResumeMusic();
				}
				else
					SoundManager.PauseMusic();
			}
			else if (row == 1)
				playSoundsSetting = !playSoundsSetting;
			else
				SetLanguage(row - 2);
			gameSettings.SaveGameSetting(playMusicSetting, playSoundsSetting, language);
		}

		/// <summary>
		/// Resets level, score, match count and drop timer, and gives every slot a new empty card
		/// with nothing falling.
		/// </summary>
		private void NewRound()
		{
			level = 1;
			score = 0;
			matches = 0;
			dropSeconds = 0;
			for (int i = 0; i < board.Length; i++)
			{
				board[i] = new GameCard(EmptyPiece);
				fallingCards[i] = null;
			}
			screen = Screen.Playing;
		}

		/// <summary>
		/// Moves the falling cards and lands those that reach their slot; a full board ends the
		/// round. A new card drops every drop interval.
		/// </summary>
		internal void UpdateRound(double seconds)
		{
			// Each falling card steps once per update, regardless of elapsed time; once its
			// VerticalOffset is zero or less it lands in its slot.
			for (int i = 0; i < board.Length; i++)
			{
				if (fallingCards[i] == null)
					continue;
				fallingCards[i].UpdateCard();
				if (fallingCards[i].VerticalOffset > 0)
					continue;
				board[i].SetCard(fallingCards[i].CardNumber);
				fallingCards[i] = null;
				// The board is checked only when a card lands, and a full board ends the round at
				// once, before another card can drop.
				if (!board.Any(card => card.CardNumber == EmptyPiece))
				{
					SoundManager.PlayGameOver();
					playerName = "";
					screen = Screen.GameOver;
					return;
				}
			}
			dropSeconds += seconds;
			// The interval shrinks by a quarter second per level from 2 seconds at level 1 and
			// stops at 0.5. Level 3, for example, drops every 1.5 seconds, and level 7 and above
			// every 0.5.
			if (dropSeconds >= Math.Max(0.5, 2 - 0.25 * (level - 1)))
			{
				dropSeconds = 0;
				DropCard();
			}
		}

		private void DropCard()
		{
			// Free slots are those that are empty and not already the target of a falling card.
			// When none is left, no card drops and the timer still restarts.
			int[] free = Enumerable.Range(0, board.Length).Where(i => board[i].CardNumber == EmptyPiece && fallingCards[i] == null).ToArray();
			if (free.Length == 0)
				return;
			int piece;
			// Level 1 draws only up to MaxPlayableBluePieceIndex and later levels up to
			// MaxPlayablePieceIndex, both inclusive since Next's bound is exclusive. The empty
			// piece is drawn again until another one comes up.
			do
				piece = random.Next((level == 1 ? GameCard.MaxPlayableBluePieceIndex : GameCard.MaxPlayablePieceIndex) + 1);
			while (piece == GameCard.EmptyPieceIndex);
			// The start offset CardRect(slot).Y - BoardTop + CardHeight equals (row + 1) card
			// heights. A card for row 2, for example, starts three heights up, so it appears at
			// BoardTop - CardHeight like every other card.
			int slot = free[random.Next(free.Length)];
			// It starts one card above the board.
			fallingCards[slot] = new FallingCard(GameCard.CardNumbers[piece], CardRect(slot).Y - BoardTop + GameCard.CardHeight);
		}

		/// <summary>
		/// Clicks on empty slots are ignored. Otherwise the card's selection toggles, and once two
		/// cards are selected the first two in board order are compared.
		/// </summary>
		internal void SelectCard(int slot)
		{
			if (board[slot].CardNumber == EmptyPiece)
				return;
			board[slot].SetSelected(!board[slot].Selected);
			GameCard[] selected = board.Where(card => card.Selected).ToArray();
			if (selected.Length < 2)
				return;
			if (selected[0].CardNumber == selected[1].CardNumber)
			{
				SoundManager.PlayApplause();
				// Points use the level before any increment, so the fifth match at level 1 scores
				// 10 and then raises the level, and the sixth scores 20.
				score += 10 * level;
				if (++matches % 5 == 0)
					level++;
				foreach (GameCard card in selected)
					card.SetCard(EmptyPiece);
			}
			else
			{
				SoundManager.PlayFailure();
				foreach (GameCard card in selected)
					card.SetSelected(false);
			}
		}

		/// <summary>
		/// Characters, Backspace and Enter all act on the press edge against oldKeyboard, which
		/// only this method updates, so a held key acts once.
		/// </summary>
		internal void TypeName(KeyboardState keyboard)
		{
			char key;
			if (KeyboardHandler.TryConvertKeyboardInput(keyboard, oldKeyboard, language, out key))
				playerName += key;
			if (keyboard.IsKeyDown(Keys.Back) && !oldKeyboard.IsKeyDown(Keys.Back) && playerName.Length > 0)
				playerName = playerName.Remove(playerName.Length - 1);
			if (keyboard.IsKeyDown(Keys.Enter) && !oldKeyboard.IsKeyDown(Keys.Enter))
				RecordScore();
			oldKeyboard = keyboard;
		}

		internal void RecordScore()
		{
			// An empty name is recorded as text slot 5.
			highScores.Add(new GameSettings.HighScore { Name = playerName.Length > 0 ? playerName : Text(5), Score = score });
			// OrderByDescending keeps equal scores in their existing order, so an older entry
			// stays ahead of a newer one with the same score; Take(5) then drops the rest.
			highScores = highScores.OrderByDescending(highScore => highScore.Score).Take(5).ToList();
			GameSettings.SaveHighScores(highScores);
			screen = Screen.HighScores;
		}

		protected override void Draw(GameTime gameTime)
		{
			GraphicsDevice.Clear(Color.CornflowerBlue);
			spriteBatch.Begin();
			switch (screen)
			{
				case Screen.Menu:
					for (int i = 0; i < 5; i++)
						DrawButton(Row(i), Text(i), false);
					break;
				case Screen.Playing:
					DrawText(Text(13) + level + "     " + Text(14) + score, new Vector2(470, 80));
					for (int i = 0; i < board.Length; i++)
					{
						// Selected cards are tinted dim gray, and a falling card is drawn over its
						// slot, raised by its VerticalOffset.
						spriteBatch.Draw(cardStrip, CardRect(i), board[i].GetSourceRect(), board[i].Selected ? Color.DimGray : Color.White);
						if (fallingCards[i] != null)
						{
							Rectangle rect = CardRect(i);
							rect.Y -= fallingCards[i].VerticalOffset;
							spriteBatch.Draw(cardStrip, rect, fallingCards[i].GetSourceRect(), Color.White);
						}
					}
					break;
				case Screen.GameOver:
					DrawText(Text(6), TitleCenter);
					DrawText(Text(14) + score, Row(0).Center.ToVector2());
					DrawText(Text(15) + playerName, Row(1).Center.ToVector2());
					DrawButton(Row(3), Text(10), false);
					break;
				case Screen.HighScores:
					DrawText(Text(1), TitleCenter);
					for (int i = 0; i < highScores.Count; i++)
						DrawText(highScores[i].Name + "   " + highScores[i].Score, new Vector2(600, 200 + i * 90));
					break;
				case Screen.Settings:
					DrawText(Text(2), TitleCenter);
					// Text 8 shows while a setting is on and text 9 while it is off; the button
					// for the current language is drawn dark green.
					DrawButton(Row(0), Text(playMusicSetting ? 8 : 9), false);
					DrawButton(Row(1), Text(playSoundsSetting ? 8 : 9), false);
					DrawButton(Row(2), Text(11), language == (int)Languages.English);
					DrawButton(Row(3), Text(12), language == (int)Languages.Greek);
					break;
				case Screen.Credits:
					DrawText(Text(3), TitleCenter);
					break;
			}
			// These are the same screens on which Click accepts the menu button.
			if (screen != Screen.Menu && screen != Screen.GameOver)
				DrawButton(MenuButton, Text(7), false);
			spriteBatch.End();
			base.Draw(gameTime);
		}

		private void DrawButton(Rectangle rect, string text, bool marked)
		{
			spriteBatch.Draw(pixel, rect, marked ? Color.DarkGreen : Color.Navy);
			DrawText(text, rect.Center.ToVector2());
		}

		private void DrawText(string text, Vector2 center)
		{
			// Subtracting half the measured size centers the text on the given point.
			spriteBatch.DrawString(font, text, center - font.MeasureString(text) / 2, Color.White);
		}
	}
}
