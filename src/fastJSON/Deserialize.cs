/*
 * Delegate type that turns a string into an untyped object.
 */
namespace fastJSON
{
    public delegate object Deserialize(string data);
}
