/*
 * Stores one card's number and selection flag, while the drawn card size lives in static fields
 * shared by all cards. Each constructor call recomputes that size from the base constants and
 * GeometryGame.resolutionMultiplier, so the latest construction sets the size for every card.
 * GetSourceRect turns the card number into its position in CardNumbers and, undoing the scaling,
 * returns that card's area at base size within the source image.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System;

namespace GeometryGame
{
    class GameCard
    {
        /// <summary>
        /// The order here sets each card's column in the source image. For example, "15" sits at
        /// index 3, so its X is 3 × 128 = 384.
        /// </summary>
        public static string[] CardNumbers = {"0","10", "1", "15", "14", "7", "8", "13", "12", "11", "4", "3", "2", "5", "6", "9"};
        public static int CardHeight = INIT_CARD_HEIGHT;
        public static int CardWidth = INIT_CARD_WIDTH;
        private const int INIT_CARD_HEIGHT = 93;
        private const int INIT_CARD_WIDTH = 128;
        private bool cardSelected;
        private string cardNumber = "";
        private const int textureOffsetX = 0, textureOffsetY = 0;
        private const int texturePaddingX = 0, texturePaddingY = 0;
        public const int MaxPlayablePieceIndex = 15;
        public const int EmptyPieceIndex = 1;
        public const int MaxPlayableBluePieceIndex = 5;

        public string CardNumber
        {
            get
            {
                return cardNumber;
            }
        }
        public bool Selected
        {
            get
            {
                return cardSelected;
            }
        }
        /// <summary>
        /// Scales the shared static size from the base values, not the current ones, so building
        /// many cards never compounds the multiplier.
        /// </summary>
        public GameCard(String p_cardNumber, bool selected = false)
        {
            cardNumber = p_cardNumber;
            cardSelected = selected;
            CardHeight = Convert.ToInt32(INIT_CARD_HEIGHT * GeometryGame.resolutionMultiplier);
            CardWidth = Convert.ToInt32(INIT_CARD_WIDTH * GeometryGame.resolutionMultiplier);
        }
        /// <summary>
        /// Unlike the constructor, this leaves the shared card size untouched.
        /// </summary>
        public void SetCard(String p_cardNumber, bool selected = false)
        {
            cardNumber = p_cardNumber;
            cardSelected = selected;
        }
        public void SetSelected(bool selected)
        {
            cardSelected = selected;
        }
        public bool GetSelected()
        {
            return cardSelected;
        }
        public void SetBackground()
        {
            if (cardSelected)
            {
                GetSourceRect();
            }
            else
            {
                GetSourceRect();
            }
        }

        public Rectangle GetSourceRect()
        {
            int X = textureOffsetX, Y = textureOffsetY;
            // Dividing the scaled width by the multiplier gets back the base width, so the
            // rectangle stays in base-size pixels. For example, multiplier 1.5 makes CardWidth
            // 192, and 192 / 1.5 = 128.
            X += Array.IndexOf(CardNumbers,CardNumber)*Convert.ToInt32(CardWidth / GeometryGame.resolutionMultiplier);
            return new Rectangle(X, Y, Convert.ToInt32(CardWidth / GeometryGame.resolutionMultiplier), Convert.ToInt32(CardHeight / GeometryGame.resolutionMultiplier));
        }
    }
}
