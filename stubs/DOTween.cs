// A small working replacement for DOTween (the tweening library), written from the game's calls,
// advanced each frame by the engine stand-in through DOTween.Tick().
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>A callback with no arguments.</summary>
    public delegate void TweenCallback();
    /// <summary>Reads the tweened value.</summary>
    public delegate T DOGetter<out T>();
    /// <summary>Writes the tweened value.</summary>
    public delegate void DOSetter<in T>(T i_Value);

    /// <summary>Easing curves; Unset means OutQuad.</summary>
    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, InBack, OutBack }
    /// <summary>How a tween loops.</summary>
    public enum LoopType { Restart, Yoyo }
    /// <summary>Rotation modes.</summary>
    public enum RotateMode { LocalAxisAdd }

    /// <summary>A running interpolation.</summary>
    public class Tween
    {
        internal object m_Id, m_Target;
        internal bool m_Paused, m_Killed, m_Unscaled;
        internal TweenCallback m_Callback, m_OnComplete;
        private readonly Action<float> m_Apply;
        private readonly double m_Duration;
        private double m_Elapsed;
        private int m_Loops = 1;
        private LoopType m_LoopType;
        private Ease m_Ease;

        internal Tween(object i_Target, float i_Duration, Action<float> i_Apply)
        {
            m_Target = i_Target;
            m_Duration = i_Duration;
            m_Apply = i_Apply;
            DOTween.m_Tweens.Add(this);
        }

        #region Chaining
        /// <summary>Sets the ease.</summary>
        public Tween SetEase(Ease i_Ease) { m_Ease = i_Ease; return this; }
        /// <summary>Sets loops (-1 = forever).</summary>
        public Tween SetLoops(int i_Loops, LoopType i_LoopType = LoopType.Restart) { m_Loops = i_Loops; m_LoopType = i_LoopType; return this; }
        /// <summary>Sets the id.</summary>
        public Tween SetId(object i_Id) { m_Id = i_Id; return this; }
        /// <summary>True = unscaled time.</summary>
        public Tween SetUpdate(bool i_IsIndependentUpdate) { m_Unscaled = i_IsIndependentUpdate; return this; }
        /// <summary>Sets the completion callback.</summary>
        public Tween OnComplete(TweenCallback i_Callback) { m_OnComplete = i_Callback; return this; }
        /// <summary>Pauses.</summary>
        public Tween Pause() { m_Paused = true; return this; }
        /// <summary>Resumes.</summary>
        public Tween Play() { m_Paused = false; return this; }
        #endregion

        internal void Advance(float i_Delta)
        {
            m_Elapsed += i_Delta;
            bool yoyo = m_LoopType == LoopType.Yoyo;
            if (m_Loops >= 0 && m_Elapsed >= m_Duration * m_Loops - 1e-5)
            {
                m_Apply?.Invoke(yoyo && m_Loops % 2 == 0 ? 0f : 1f);
                m_Callback?.Invoke();
                if (!m_Killed) m_OnComplete?.Invoke();
                DOTween.Remove(this);
                return;
            }
            int loop = (int)(m_Elapsed / m_Duration);
            float t = (float)(m_Elapsed / m_Duration - loop);
            m_Apply?.Invoke(Evaluate(yoyo && loop % 2 == 1 ? 1f - t : t));
        }

        private float Evaluate(float i_T) => m_Ease switch
        {
            Ease.Linear => i_T,
            Ease.InQuad => i_T * i_T,
            Ease.InOutQuad => i_T < 0.5f ? 2f * i_T * i_T : -1f + (4f - 2f * i_T) * i_T,
            Ease.InBack => i_T * i_T * (2.70158f * i_T - 1.70158f),
            Ease.OutBack => 1f + (i_T - 1f) * (i_T - 1f) * (2.70158f * (i_T - 1f) + 1.70158f),
            _ => i_T * (2f - i_T),
        };
    }

    /// <summary>Creates and controls tweens.</summary>
    public static class DOTween
    {
        internal static readonly List<Tween> m_Tweens = new List<Tween>();

        /// <summary>Tweens a float to i_EndValue.</summary>
        public static Tween To(DOGetter<float> i_Getter, DOSetter<float> i_Setter, float i_EndValue, float i_Duration)
            => Make(null, i_Getter(), i_EndValue, i_Duration, i_Setter, (a, b, t) => a + (b - a) * t);

        #region Control
        /// <summary>Kills by id or target.</summary>
        public static int Kill(object i_Id) => Apply(Find(i_Id), Remove);
        /// <summary>Pauses by id or target.</summary>
        public static int Pause(object i_Id) => Apply(Find(i_Id), i_T => i_T.Pause());
        /// <summary>Resumes by id or target.</summary>
        public static int Play(object i_Id) => Apply(Find(i_Id), i_T => i_T.Play());
        /// <summary>Flips pause by id or target.</summary>
        public static int TogglePause(object i_Id) => Apply(Find(i_Id), i_T => i_T.m_Paused = !i_T.m_Paused);
        /// <summary>Returns the live tweens with this target.</summary>
        public static List<Tween> TweensByTarget(object i_Target) => m_Tweens.FindAll(i_T => ReferenceEquals(i_T.m_Target, i_Target));
        #endregion

        #region Engine
        /// <summary>
        /// Tweens here move only when Tick is called, unlike DOTween, which updates its own tweens
        /// every frame.
        /// </summary>
        internal static void Tick()
        {
            foreach (Tween tween in m_Tweens.ToArray())
            {
                if (tween.m_Killed) continue;
                if (tween.m_Target is UnityEngine.Object o && o == null) Remove(tween);
                else if (!tween.m_Paused) tween.Advance(tween.m_Unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            }
        }

        internal static void KillAll() => Apply(new List<Tween>(m_Tweens), Remove);

        internal static void Remove(Tween i_Tween)
        {
            i_Tween.m_Killed = true;
            m_Tweens.Remove(i_Tween);
        }

        internal static Tween Make<T>(object i_Target, T i_Start, T i_End, float i_Duration, DOSetter<T> i_Setter, Func<T, T, float, T> i_Lerp)
            => new Tween(i_Target, i_Duration, i_T => i_Setter(i_T == 1f ? i_End : i_Lerp(i_Start, i_End, i_T)));

        internal static int Apply(List<Tween> i_Tweens, Action<Tween> i_Action)
        {
            i_Tweens.ForEach(i_Action);
            return i_Tweens.Count;
        }

        private static List<Tween> Find(object i_Id)
            => m_Tweens.FindAll(i_T => i_Id != null && (Equals(i_T.m_Id, i_Id) || ReferenceEquals(i_T.m_Target, i_Id)));
        #endregion
    }

    /// <summary>Delayed calls.</summary>
    public static class DOVirtual
    {
        /// <summary>Calls i_Callback after i_Delay seconds.</summary>
        public static Tween DelayedCall(float i_Delay, TweenCallback i_Callback, bool i_IgnoreTimeScale = false)
            => new Tween(null, i_Delay, null) { m_Callback = i_Callback }.SetUpdate(i_IgnoreTimeScale);
    }

    /// <summary>Tween shortcuts on components.</summary>
    public static class ShortcutExtensions
    {
        /// <summary>Rotates by i_EndValue degrees.</summary>
        public static Tween DORotate(this Transform i_Target, Vector3 i_EndValue, float i_Duration, RotateMode i_Mode)
        {
            Vector3 s = i_Target.localRotation.eulerAngles;
            return DOTween.Make(i_Target, s, s + i_EndValue, i_Duration, i_V => i_Target.localRotation = Quaternion.Euler(i_V), (a, b, t) => a + (b - a) * t);
        }

        /// <summary>Tweens localScale.</summary>
        public static Tween DOScale(this Transform i_Target, Vector3 i_EndValue, float i_Duration)
            => DOTween.Make(i_Target, i_Target.localScale, i_EndValue, i_Duration, i_V => i_Target.localScale = i_V, (a, b, t) => a + (b - a) * t);

        /// <summary>Tweens sizeDelta.</summary>
        public static Tween DOSizeDelta(this RectTransform i_Target, Vector2 i_EndValue, float i_Duration)
            => DOTween.Make(i_Target, i_Target.sizeDelta, i_EndValue, i_Duration, i_V => i_Target.sizeDelta = i_V, (a, b, t) => a + (b - a) * t);

        /// <summary>Tweens color alpha.</summary>
        public static Tween DOFade(this Graphic i_Target, float i_EndValue, float i_Duration)
            => DOTween.Make(i_Target, i_Target.color.a, i_EndValue, i_Duration, i_V => { Color c = i_Target.color; c.a = i_V; i_Target.color = c; }, (a, b, t) => a + (b - a) * t);

        /// <summary>Tweens alpha.</summary>
        public static Tween DOFade(this CanvasGroup i_Target, float i_EndValue, float i_Duration)
            => DOTween.Make(i_Target, i_Target.alpha, i_EndValue, i_Duration, i_V => i_Target.alpha = i_V, (a, b, t) => a + (b - a) * t);

        /// <summary>Pauses tweens on this target.</summary>
        public static int DOPause(this Component i_Target) => DOTween.Apply(DOTween.TweensByTarget(i_Target), i_T => i_T.Pause());
    }
}
