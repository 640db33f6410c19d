/*
 * Holds a member's Name, lcName, memberName and the Reflection.GenericGetter that reads it.
 */
namespace fastJSON
{
    struct Getters
    {
        public string Name;
        public string lcName;
        public string memberName;
        public Reflection.GenericGetter Getter;
    }
}
