// Stand-in for Microsoft.Xna.Framework.Net (XNA 3.1): the game only holds a NetworkSession field,
// so no network session is rebuilt.
namespace Microsoft.Xna.Framework.Net
{
    public class NetworkSession
    {
    }
}
