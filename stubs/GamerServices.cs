// Stand-in for XNA 4.0's Microsoft.Xna.Framework.GamerServices namespace, which MonoGame does not
// have. The game names it in its using lines and uses nothing from it, so it holds no members.
namespace Microsoft.Xna.Framework.GamerServices
{
}
