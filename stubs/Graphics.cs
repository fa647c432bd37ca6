// Stand-in for the XNA 3.1 graphics members that MonoGame does not have: SpriteBlendMode with
// SpriteBatch.Begin(SpriteBlendMode), and the minimum shader profiles of GraphicsDeviceManager.
// Each hands on to MonoGame's own API.
namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode
    {
        AlphaBlend
    }

    public enum ShaderProfile
    {
        PS_2_0,
        VS_2_0
    }

    public static class XnaGraphicsExtensions
    {
        /// <summary>
        /// The game's colours are not premultiplied, so alpha blending is MonoGame's NonPremultiplied.
        /// </summary>
        public static void Begin(this SpriteBatch _batch, SpriteBlendMode _mode)
        {
            _batch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied);
        }

        extension(GraphicsDeviceManager _manager)
        {
            /// <summary>
            /// Shader model 2.0 is MonoGame's Reach profile.
            /// </summary>
            public ShaderProfile MinimumVertexShaderProfile
            {
                set { _manager.GraphicsProfile = GraphicsProfile.Reach; }
            }

            public ShaderProfile MinimumPixelShaderProfile
            {
                set { _manager.GraphicsProfile = GraphicsProfile.Reach; }
            }
        }
    }
}
