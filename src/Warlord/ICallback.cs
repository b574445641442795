/*
 * Marker interface with no members; declares nothing an implementer must provide.
 */
namespace Warlord
{
    public interface ICallback
    {
    }
}
