/*
 * Turns one frame of keyboard input into at most one typed character, for Greek or Latin text
 * entry. TryConvertKeyboardInput compares the current KeyboardState with the previous one so that
 * only newly pressed keys count. It reads Shift for upper case and symbols, then looks the key up
 * in one of two fixed tables picked by the language number. Letters differ between the tables,
 * while digits, number pad, punctuation and Space map the same in both. Nothing is stored between
 * calls; the caller supplies both states each time.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace GeometryGame
{
	class KeyboardHandler
	{
		private List<string> Unicodekeys;
		/// <summary>
		/// oldKeyboard must be the state from the previous poll: a key down in both is skipped, so
		/// holding a key types it once. The result is the first new, mapped key in GetPressedKeys
		/// order. For example, with LeftShift held since last frame and A just pressed, LeftShift
		/// is skipped as old, A gives 'Α' in Greek or 'A' otherwise, and true is returned.
		/// </summary>
		public static bool TryConvertKeyboardInput(KeyboardState keyboard, KeyboardState oldKeyboard, int language, out char key)
		{
			// GetPressedKeys returns every key down now, including modifiers and keys held from
			// earlier frames; the loop below filters them.
			Keys[] pressedKeys = keyboard.GetPressedKeys();
			// Only the two Shift keys decide case and symbol choice. The same flag serves every
			// key in the array, and a Shift pressed in this very frame counts as well.
			bool isVersal = keyboard.IsKeyDown(Keys.LeftShift) || keyboard.IsKeyDown(Keys.RightShift);
			// Each pressed key that went down in this frame is tried in turn, so a key held with
			// Shift or from an earlier frame does not hide a new one. An empty key list returns
			// false with '\0'.
			if (pressedKeys.Length > 0)
			{
				// The first mapped new key returns at once. If two letters go down in the same
				// frame, only the earlier one in the array is reported, and the other is already
				// in oldKeyboard on the next call.
				for (int i = 0; i < pressedKeys.Length; i++)
				{
					// tryConvert!
					if (!oldKeyboard.IsKeyDown(pressedKeys[i]))
					{
						// Any language value other than Greek, including numbers outside the enum,
						// falls through to the Latin table.
						if (language == (int)Languages.Greek)
						{
							// The switch is on the key alone, so a given key and Shift state
							// always give the same character; no state such as accents is carried
							// between keys.
							switch (pressedKeys[i])
							{
								// Each letter case returns the capital with Shift and the small
								// letter without; the pair for a key is fixed in code, e.g. C
								// gives 'ψ' or 'Ψ' and U gives 'θ' or 'Θ'.
								case Keys.A:
									if (isVersal)
										key = 'Α';
									else key = 'α';
									// Each case assigns key before returning true, as the out
									// parameter requires on every return path.
									return true;
								case Keys.B:
									if (isVersal)
										key = 'Β';
									else key = 'β';
									return true;
								case Keys.C:
									if (isVersal)
										key = 'Ψ';
									else key = 'ψ';
									return true;
								case Keys.D:
									if (isVersal)
										key = 'Δ';
									else key = 'δ';
									return true;
								case Keys.E:
									if (isVersal)
										key = 'Ε';
									else key = 'ε';
									return true;
								case Keys.F:
									if (isVersal)
										key = 'Φ';
									else key = 'φ';
									return true;
								case Keys.G:
									if (isVersal)
										key = 'Γ';
									else key = 'γ';
									return true;
								case Keys.H:
									if (isVersal)
										key = 'Η';
									else key = 'η';
									return true;
								case Keys.I:
									if (isVersal)
										key = 'Ι';
									else key = 'ι';
									return true;
								case Keys.J:
									if (isVersal)
										key = 'Ξ';
									else key = 'ξ';
									return true;
								case Keys.K:
									if (isVersal)
										key = 'Κ';
									else key = 'κ';
									return true;
								case Keys.L:
									if (isVersal)
										key = 'Λ';
									else key = 'λ';
									return true;
								case Keys.M:
									if (isVersal)
										key = 'Μ';
									else key = 'μ';
									return true;
								case Keys.N:
									if (isVersal)
										key = 'Ν';
									else key = 'ν';
									return true;
								case Keys.O:
									if (isVersal)
										key = 'Ο';
									else key = 'ο';
									return true;
								case Keys.P:
									if (isVersal)
										key = 'Π';
									else key = 'π';
									return true;
								// Q has no letter here: it yields ';', or ':' with Shift, the same
								// pair as OemSemicolon.
								case Keys.Q:
									if (isVersal)
										key = ':';
									else key = ';';
									return true;
								case Keys.R:
									if (isVersal)
										key = 'Ρ';
									else key = 'ρ';
									return true;
								case Keys.S:
									if (isVersal)
										key = 'Σ';
									else key = 'σ';
									return true;
								case Keys.T:
									if (isVersal)
										key = 'Τ';
									else key = 'τ';
									return true;
								case Keys.U:
									if (isVersal)
										key = 'Θ';
									else key = 'θ';
									return true;
								case Keys.V:
									if (isVersal)
										key = 'Ω';
									else key = 'ω';
									return true;
								// W is the one letter key whose Shift form is not the capital of
								// its small form: unshifted it gives 'ς', shifted a separate
								// symbol.
								case Keys.W:
									if (isVersal)
										key = '΅';
									else key = 'ς';
									return true;
								case Keys.X:
									if (isVersal)
										key = 'Χ';
									else key = 'χ';
									return true;
								case Keys.Y:
									if (isVersal)
										key = 'Υ';
									else key = 'υ';
									return true;
								case Keys.Z:
									if (isVersal)
										key = 'Ζ';
									else key = 'ζ';
									return true;
								// Digit-row keys use Shift for the symbol on the same key, e.g. D2
								// gives '2' or '@'; this block is identical in the Latin table.
								case Keys.D0:
									if (isVersal)
										key = ')';
									else key = '0';
									return true;
								case Keys.D1:
									if (isVersal)
										key = '!';
									else key = '1';
									return true;
								case Keys.D2:
									if (isVersal)
										key = '@';
									else key = '2';
									return true;
								case Keys.D3:
									if (isVersal)
										key = '#';
									else key = '3';
									return true;
								case Keys.D4:
									if (isVersal)
										key = '$';
									else key = '4';
									return true;
								case Keys.D5:
									if (isVersal)
										key = '%';
									else key = '5';
									return true;
								case Keys.D6:
									if (isVersal)
										key = '^';
									else key = '6';
									return true;
								case Keys.D7:
									if (isVersal)
										key = '&';
									else key = '7';
									return true;
								case Keys.D8:
									if (isVersal)
										key = '*';
									else key = '8';
									return true;
								case Keys.D9:
									if (isVersal)
										key = '(';
									else key = '9';
									return true;
								// Number-pad keys ignore Shift and always give their digit.
								case Keys.NumPad0:
									key = '0';
									return true;
								case Keys.NumPad1:
									key = '1';
									return true;
								case Keys.NumPad2:
									key = '2';
									return true;
								case Keys.NumPad3:
									key = '3';
									return true;
								case Keys.NumPad4:
									key = '4';
									return true;
								case Keys.NumPad5:
									key = '5';
									return true;
								case Keys.NumPad6:
									key = '6';
									return true;
								case Keys.NumPad7:
									key = '7';
									return true;
								case Keys.NumPad8:
									key = '8';
									return true;
								case Keys.NumPad9:
									key = '9';
									return true;
								// Punctuation keys follow the same Shift-symbol pairs in both
								// tables, so typing them does not depend on the language setting.
								case Keys.OemTilde:
									if (isVersal)
										key = '~';
									else key = '`';
									return true;
								case Keys.OemSemicolon:
									if (isVersal)
										key = ':';
									else key = ';';
									return true;
								case Keys.OemQuotes:
									if (isVersal)
										key = '"';
									else key = '\'';
									return true;
								case Keys.OemQuestion:
									if (isVersal)
										key = '?';
									else key = '/';
									return true;
								case Keys.OemPlus:
									if (isVersal)
										key = '+';
									else key = '=';
									return true;
								case Keys.OemPipe:
									if (isVersal)
										key = '|';
									else key = '\\';
									return true;
								case Keys.OemPeriod:
									if (isVersal)
										key = '>';
									else key = '.';
									return true;
								case Keys.OemOpenBrackets:
									if (isVersal)
										key = '{';
									else key = '[';
									return true;
								case Keys.OemCloseBrackets:
									if (isVersal)
										key = '}';
									else key = ']';
									return true;
								case Keys.OemMinus:
									if (isVersal)
										key = '_';
									else key = '-';
									return true;
								case Keys.OemComma:
									if (isVersal)
										key = '<';
									else key = ',';
									return true;
								// Space gives ' ' whether or not Shift is down.
								case Keys.Space:
									key = ' ';
									return true;
								// Keys with no mapping, such as Shift itself, arrows or Enter,
								// move on to the next pressed key instead of ending the search, so
								// a newly pressed Shift does not block a letter pressed in the
								// same frame.
								default:
									continue;
							}
						}
						else
							switch (pressedKeys[i])
							{
								// Latin table: Shift returns the upper-case letter, otherwise
								// lower case; apart from the letter keys, every case matches the
								// Greek table above.
								case Keys.A:
									if (isVersal)
										key = 'A';
									else key = 'a';
									return true;
								case Keys.B:
									if (isVersal)
										key = 'B';
									else key = 'b';
									return true;
								case Keys.C:
									if (isVersal)
										key = 'C';
									else key = 'c';
									return true;
								case Keys.D:
									if (isVersal)
										key = 'D';
									else key = 'd';
									return true;
								case Keys.E:
									if (isVersal)
										key = 'E';
									else key = 'e';
									return true;
								case Keys.F:
									if (isVersal)
										key = 'F';
									else key = 'f';
									return true;
								case Keys.G:
									if (isVersal)
										key = 'G';
									else key = 'g';
									return true;
								case Keys.H:
									if (isVersal)
										key = 'H';
									else key = 'h';
									return true;
								case Keys.I:
									if (isVersal)
										key = 'I';
									else key = 'i';
									return true;
								case Keys.J:
									if (isVersal)
										key = 'J';
									else key = 'j';
									return true;
								case Keys.K:
									if (isVersal)
										key = 'K';
									else key = 'k';
									return true;
								case Keys.L:
									if (isVersal)
										key = 'L';
									else key = 'l';
									return true;
								case Keys.M:
									if (isVersal)
										key = 'M';
									else key = 'm';
									return true;
								case Keys.N:
									if (isVersal)
										key = 'N';
									else key = 'n';
									return true;
								case Keys.O:
									if (isVersal)
										key = 'O';
									else key = 'o';
									return true;
								case Keys.P:
									if (isVersal)
										key = 'P';
									else key = 'p';
									return true;
								case Keys.Q:
									if (isVersal)
										key = 'Q';
									else key = 'q';
									return true;
								case Keys.R:
									if (isVersal)
										key = 'R';
									else key = 'r';
									return true;
								case Keys.S:
									if (isVersal)
										key = 'S';
									else key = 's';
									return true;
								case Keys.T:
									if (isVersal)
										key = 'T';
									else key = 't';
									return true;
								case Keys.U:
									if (isVersal)
										key = 'U';
									else key = 'u';
									return true;
								case Keys.V:
									if (isVersal)
										key = 'V';
									else key = 'v';
									return true;
								case Keys.W:
									if (isVersal)
										key = 'W';
									else key = 'w';
									return true;
								case Keys.X:
									if (isVersal)
										key = 'X';
									else key = 'x';
									return true;
								case Keys.Y:
									if (isVersal)
										key = 'Y';
									else key = 'y';
									return true;
								case Keys.Z:
									if (isVersal)
										key = 'Z';
									else key = 'z';
									return true;
								case Keys.D0:
									if (isVersal)
										key = ')';
									else key = '0';
									return true;
								case Keys.D1:
									if (isVersal)
										key = '!';
									else key = '1';
									return true;
								case Keys.D2:
									if (isVersal)
										key = '@';
									else key = '2';
									return true;
								case Keys.D3:
									if (isVersal)
										key = '#';
									else key = '3';
									return true;
								case Keys.D4:
									if (isVersal)
										key = '$';
									else key = '4';
									return true;
								case Keys.D5:
									if (isVersal)
										key = '%';
									else key = '5';
									return true;
								case Keys.D6:
									if (isVersal)
										key = '^';
									else key = '6';
									return true;
								case Keys.D7:
									if (isVersal)
										key = '&';
									else key = '7';
									return true;
								case Keys.D8:
									if (isVersal)
										key = '*';
									else key = '8';
									return true;
								case Keys.D9:
									if (isVersal)
										key = '(';
									else key = '9';
									return true;
								// As in the Greek table, the number pad gives digits only and
								// never a symbol.
								case Keys.NumPad0:
									key = '0';
									return true;
								case Keys.NumPad1:
									key = '1';
									return true;
								case Keys.NumPad2:
									key = '2';
									return true;
								case Keys.NumPad3:
									key = '3';
									return true;
								case Keys.NumPad4:
									key = '4';
									return true;
								case Keys.NumPad5:
									key = '5';
									return true;
								case Keys.NumPad6:
									key = '6';
									return true;
								case Keys.NumPad7:
									key = '7';
									return true;
								case Keys.NumPad8:
									key = '8';
									return true;
								case Keys.NumPad9:
									key = '9';
									return true;
								case Keys.OemTilde:
									if (isVersal)
										key = '~';
									else key = '`';
									return true;
								case Keys.OemSemicolon:
									if (isVersal)
										key = ':';
									else key = ';';
									return true;
								case Keys.OemQuotes:
									if (isVersal)
										key = '"';
									else key = '\'';
									return true;
								case Keys.OemQuestion:
									if (isVersal)
										key = '?';
									else key = '/';
									return true;
								case Keys.OemPlus:
									if (isVersal)
										key = '+';
									else key = '=';
									return true;
								case Keys.OemPipe:
									if (isVersal)
										key = '|';
									else key = '\\';
									return true;
								case Keys.OemPeriod:
									if (isVersal)
										key = '>';
									else key = '.';
									return true;
								case Keys.OemOpenBrackets:
									if (isVersal)
										key = '{';
									else key = '[';
									return true;
								case Keys.OemCloseBrackets:
									if (isVersal)
										key = '}';
									else key = ']';
									return true;
								case Keys.OemMinus:
									if (isVersal)
										key = '_';
									else key = '-';
									return true;
								case Keys.OemComma:
									if (isVersal)
										key = '<';
									else key = ',';
									return true;
								case Keys.Space:
									key = ' ';
									return true;
								// An unmapped key is skipped here too; if none of the pressed keys
								// maps, the loop ends and control reaches the false return below.
								default:
									continue;
							}
					}
				}
			}
			// Reached when no key is pressed, every pressed key was already down in oldKeyboard,
			// or none of the new ones has a mapping; the out parameter still needs a value, so
			// '\0' is set.
			key = '\0';
			return false;
		}
	}
}
