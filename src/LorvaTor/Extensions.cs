/*
 * Small helpers on Unity types: a depth-first name search over a transform tree, listener adding
 * and invoking that tolerate null, and in-place edits of one part of a color, a scale or a
 * dictionary entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace LorvaTor
{
    public static class Extensions
    {
        /// <summary>
        /// The component of the first descendant with that name, searching depth first.
        /// </summary>
        public static T FindDeepChild<T>(this Transform i_Parent, string i_Name)
        {
            for (int i = 0; i < i_Parent.childCount; i++)
            {
                var child = i_Parent.GetChild(i);
                // A child with the name returns its component; otherwise its subtree is searched
                // before the next sibling. A named child without T gives null, and the search
                // moves on without entering that child.
                var found = child.name == i_Name ? child.GetComponent<T>() : child.FindDeepChild<T>(i_Name);
                if (found != null)
                {
                    return found;
                }
            }
            return default;
        }

        /// <summary> A null callback adds nothing. </summary>
        public static void AddListener(this Button i_Button, UnityAction i_Callback)
        {
            if (i_Callback != null)
            {
                i_Button.onClick.AddListener(i_Callback);
            }
        }

        public static void InvokeSafe(this UnityAction i_Action)
        {
            i_Action?.Invoke();
        }

        public static void InvokeSafe<T>(this Action<T> i_Action, T i_Value)
        {
            i_Action?.Invoke(i_Value);
        }

        public static void SetAlpha(this Graphic i_Graphic, float i_Alpha)
        {
            // Color is a struct, so it is copied, changed and assigned back. Assigning to color.a
            // on the property directly wouldn't compile.
            var color = i_Graphic.color;
            color.a = i_Alpha;
            i_Graphic.color = color;
        }

        public static void SetLocalScaleZ(this Transform i_Transform, float i_Z)
        {
            // Same copy, change and assign-back pattern as SetAlpha, since the scale is a struct.
            var scale = i_Transform.localScale;
            scale.z = i_Z;
            i_Transform.localScale = scale;
        }

        public static void AddOrUpdate<TKey, TValue>(this Dictionary<TKey, TValue> i_Dictionary, TKey i_Key, TValue i_Value)
        {
            // The indexer adds a missing key or overwrites an existing one, where Add would throw
            // on a duplicate.
            i_Dictionary[i_Key] = i_Value;
        }
    }
}
