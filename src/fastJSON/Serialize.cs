/*
 * Delegate type that turns an object into its string form.
 */
using fastJSON;

namespace fastJSON
{
    public delegate string Serialize(object data);
}
