/*
 * Builds the list of interface strings for one language, where each entry's index is its meaning.
 * Both languages use the same slots, such as the start label at 0 and the score label at 14.
 * LoadTexts never clears the list, so after each call the newest set occupies the first sixteen
 * entries.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.Collections.Generic;

namespace GeometryGame
{
    class GameTexts
    {
        internal List<String> gameTexts = new List<String>();
        internal void LoadTexts(Languages language)
        {
            // A language with no case leaves the list as it was.
            switch (language)
            {
                default:
                    break;
                case Languages.English:
                    // On an empty list, each Insert at the next index acts as an append. On a
                    // filled list, the old entries shift up by sixteen and land at 16 to 31.
                    gameTexts.Insert(0, "Start");
                    gameTexts.Insert(1, " High Scores ");
                    gameTexts.Insert(2, "  Settings  ");
                    gameTexts.Insert(3, "  Credits  ");
                    gameTexts.Insert(4, "    Exit    ");
                    gameTexts.Insert(5, "Player1");
                    gameTexts.Insert(6, "G A M E O V E R!");
                    gameTexts.Insert(7, " Menu ");
                    gameTexts.Insert(8, " On ");
                    gameTexts.Insert(9, " Off ");
                    gameTexts.Insert(10, " Show ");
                    // The language names at 11 and 12 are the same in both sets, each written in
                    // its own script. The surrounding spaces belong to the text.
                    gameTexts.Insert(11, " English ");
                    gameTexts.Insert(12, "  Ελληνικά  ");
                    gameTexts.Insert(13, "Level: ");
                    gameTexts.Insert(14, "Score: ");
                    gameTexts.Insert(15, "Enter your Name: ");
                    break;
                case Languages.Greek:
                    gameTexts.Insert(0, "'Εναρξη");
                    gameTexts.Insert(1, " Βαθμολογία ");
                    gameTexts.Insert(2, "  Ρυθμίσεις  ");
                    gameTexts.Insert(3, "  Βοήθεια  ");
                    gameTexts.Insert(4, "    'Εξοδος    ");
                    gameTexts.Insert(5, "Παίκτης 1");
                    gameTexts.Insert(6, "Τέλος Παιχνιδιού!");
                    gameTexts.Insert(7, " Μενού ");
                    gameTexts.Insert(8, " Ναι ");
                    gameTexts.Insert(9, " 'Οχι ");
                    gameTexts.Insert(10, " Προβολή ");
                    gameTexts.Insert(11, " English ");
                    gameTexts.Insert(12, "  Ελληνικά  ");
                    gameTexts.Insert(13, "Επίπεδο: ");
                    gameTexts.Insert(14, "Σκορ: ");
                    gameTexts.Insert(15, "Δώστε το όνομα σας: ");
                    break;
            }
        }
    }
}
