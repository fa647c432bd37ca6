// Stand-in for Microsoft.Xna.Framework.Storage (XNA 3.1): four files import the namespace and
// use none of its members.
namespace Microsoft.Xna.Framework.Storage
{
}
