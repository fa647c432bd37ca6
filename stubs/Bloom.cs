// Stand-in for the bloom post-process (BloomComponent, BloomSettings): a renderer is not rebuilt.
// The component draws nothing, so the frame stays as the game drew it.
using Microsoft.Xna.Framework;

namespace Pong
{
    public class BloomSettings
    {
        public static BloomSettings[] PresetSettings = { new BloomSettings() };
    }

    public class BloomComponent : DrawableGameComponent
    {
        public BloomSettings Settings;

        public BloomComponent(Game _game) : base(_game)
        {
        }
    }
}
