// Stand-in for the Emoji.Wpf EmojiPickedEventArgs: the emoji the user picked.
using System;

namespace Emoji.Wpf
{
    public class EmojiPickedEventArgs : EventArgs
    {
        public string Emoji { get; }
    }
}
