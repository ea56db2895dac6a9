using System.Reflection;
using UnityEngine;

namespace MidaLin
{
    public static class ComponentExtensions
    {
        /// <summary>
        /// Adds a component of the original's type and copies the original's public fields onto it.
        /// </summary>
        public static T CopyComponent<T>(this GameObject destination, T original) where T : Component
        {
            Component copy = destination.AddComponent(original.GetType());
            foreach (FieldInfo field in original.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                field.SetValue(copy, field.GetValue(original));
            }
            return copy as T;
        }
    }
}
