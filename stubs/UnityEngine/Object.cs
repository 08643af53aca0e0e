// Stand-in for the Unity engine: the base of every engine object.
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }
}
