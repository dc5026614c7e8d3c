/*
 * A card that starts raised by some offset and drops toward its resting place by one shared step
 * per update, stopping at zero.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System;
using System.Linq;

namespace GeometryGame
{
    class FallingCard : GameCard
    {
        public static int fallRate = 5;
        public int VerticalOffset;
        public FallingCard(String cardNumber, int verticalOffset):base(cardNumber,false)
        {
            VerticalOffset = verticalOffset;
        }
        public void UpdateCard()
        {
            // The offset is clamped at zero. For example, offset 12 with rate 5 goes 7, 2, 0, then
            // stays 0.
            VerticalOffset = MathHelper.Max(0,VerticalOffset-fallRate);
        }
    }
}
