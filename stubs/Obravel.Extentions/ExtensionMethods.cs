// Working replacement for the maker's missing Obravel.Extentions library: callback checks.
using System.Reflection;

namespace Obravel.Extentions
{
    public static class ExtensionMethods
    {
        // A callback may run unless its target is a Unity object that has been destroyed.
        public static bool CheckIfUnityExecutable(MethodInfo method, object target)
        {
            UnityEngine.Object unityTarget = target as UnityEngine.Object;
            return method != null && (ReferenceEquals(unityTarget, null) || unityTarget != null);
        }
    }
}
