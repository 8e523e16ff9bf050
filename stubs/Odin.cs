// Stand-ins for Odin Inspector's editor attributes (no behaviour) and its GlobalConfig assets.
using System;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    #region Editor-only attributes (no behaviour)

    [AttributeUsage(AttributeTargets.All)]
    public class ReadOnlyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class ShowInInspectorAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class TitleAttribute : Attribute
    {
        public TitleAttribute(string i_Title)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class ButtonAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class BoxGroupAttribute : Attribute
    {
        public BoxGroupAttribute(string i_Group)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class HideReferenceObjectPickerAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class HideMonoScriptAttribute : Attribute
    {
    }

    #endregion
}

namespace Sirenix.Utilities
{
    /// <summary>Where the config asset would live; unused here.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class GlobalConfigAttribute : Attribute
    {
        public bool UseAsset { get; set; }

        public GlobalConfigAttribute(string i_AssetPath)
        {
        }
    }

    /// <summary>A config asset; here its data is the class's own field values.</summary>
    public abstract class GlobalConfig<T> : ScriptableObject where T : GlobalConfig<T>, new()
    {
        private static T m_Instance;

        /// <summary>The one instance of T, made on first use.</summary>
        public static T Instance => m_Instance ??= new T();
    }
}
