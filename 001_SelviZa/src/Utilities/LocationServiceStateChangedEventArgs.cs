/*
 * Immutable event data carrying a status text and the colour to show it in. The constructor's
 * values replace the default empty text and white colour, and they cannot be changed afterwards.
 */
using Android.Graphics;
using System;

namespace SelviZa.Utilities
{
    public class LocationServiceStateChangedEventArgs : EventArgs
    {
        private string text = "";
        private Color color = Color.White;

        public LocationServiceStateChangedEventArgs(string text, Color color)
        {
            this.text = text;
            this.color = color;
        }

        public string Text
        {
            get
            {
                return text;
            }
        }

        public Color Color
        {
            get
            {
                return color;
            }
        }
    }
}
