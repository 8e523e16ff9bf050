/*
 * Runs the open and close animations of one menu screen. Awake registers the screen, looks up its
 * children by name, wires the close button, then sets the closed look and calls GamePlayReset.
 * Open activates the object, tells MenuManager, then fades the group in and scales the screen up
 * together. Only the end of the scale tween makes the screen interactable. Close turns interaction
 * off at once, fades and shrinks the screen, then deactivates the object and calls
 * OnScreenCloseEnd. Both tweens run on unscaled time, so they still play while Time.timeScale is
 * 0.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace LorvaTor
{
    /// <summary>
    /// A menu screen: closed screens are inactive objects. Open fades the canvas group in and scales
    /// the screen up to OpenedSize on unscaled time; Close does the reverse and ends inactive.
    /// </summary>
    public class MenuScreenBase : LifeCycleAttacher
    {
        #region Global Members

        [Header("References")]
        public CanvasGroup CanvasGroup;
        public Transform Screen;
        public Button CloseButton;

        [Header("Animation")]
        public Vector3 OpenedSize = Vector3.one;
        public float GroupAnimationInDuration = 0.25f;
        public float GroupAnimationOutDuration = 0.25f;
        public Ease GroupEaseIn = Ease.OutQuad;
        public Ease GroupEaseOut = Ease.InQuad;
        public float ScreenAnimationInDuration = 0.25f;
        public float ScreenAnimationOutDuration = 0.25f;
        public Ease ScreenEaseIn = Ease.OutBack;
        public Ease ScreenEaseOut = Ease.InBack;

        #endregion

        #region Initialize

        /// <summary>
        /// Finds its parts and wires the close button once, then starts closed.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            SetRefs();
            if (CloseButton != null)
            {
                // The listener is added only in Awake, so each instance wires Close once. SetRefs
                // has already run, so this is the button that was found by name, if there is one.
                CloseButton.onClick.AddListener(Close);
            }
            // Init writes to CanvasGroup and Screen, so it has to come after SetRefs looks them
            // up.
            Init();
            GamePlayReset();
        }

        protected virtual void SetRefs()
        {
            // All three references are overwritten with whatever the name lookup returns, so
            // values set in the inspector do not survive Awake.
            CanvasGroup = transform.FindDeepChild<CanvasGroup>("CanvasGroup");
            Screen = transform.FindDeepChild<Transform>("Screen");
            CloseButton = transform.FindDeepChild<Button>("CloseButton");
        }

        /// <summary>
        /// Sets the closed look that Open animates from.
        /// </summary>
        protected virtual void Init()
        {
            CanvasGroup.alpha = 0;
            CanvasGroup.interactable = false;
            Screen.localScale = Vector3.zero;
        }

        /// <summary>
        /// Runs before the screen is used in a run.
        /// </summary>
        protected virtual void GamePlayReset() { }

        #endregion

        #region Open and Close

        public virtual void Open()
        {
            // A closed screen is an inactive object, so it is activated before the tweens start;
            // otherwise nothing would be visible while it animates in.
            gameObject.SetActive(true);
            OnScreenOpenStart();
            // The alpha and scale tweens run side by side. Only the scale tween carries the
            // completion callback, so with different in-durations the screen becomes interactable
            // when the scaling ends.
            AnimateCanvasGroupAlpha(1, GroupAnimationInDuration, GroupEaseIn);
            AnimateScreenSize(OpenedSize, ScreenAnimationInDuration, ScreenEaseIn, OnScreenOpenEnd);
        }

        public virtual void Close()
        {
            OnScreenCloseStart();
            // Interaction is switched off at the start of the close, not at its end, so no button
            // answers while the screen shrinks.
            CanvasGroup.interactable = false;
            AnimateCanvasGroupAlpha(0, GroupAnimationOutDuration, GroupEaseOut);
            // Ending at scale zero, alpha 0, not interactable and inactive brings back the state
            // Init set. The next Open therefore animates from the same start.
            AnimateScreenSize(Vector3.zero, ScreenAnimationOutDuration, ScreenEaseOut, () =>
            {
                gameObject.SetActive(false);
                OnScreenCloseEnd();
            });
        }

        public virtual void OpenDebug()
        {
            Open();
        }

        protected virtual void OnScreenOpenStart()
        {
            // MenuManagerBase activates the object here too. An override that skips this base call
            // also skips that manager call.
            MenuManager.OnMenu_ScreenOpenStart(this);
        }

        protected virtual void OnScreenOpenEnd()
        {
            CanvasGroup.interactable = true;
        }

        protected virtual void OnScreenCloseStart() { }
        protected virtual void OnScreenCloseEnd() { }

        protected void AnimateCanvasGroupAlpha(float i_Alpha, float i_Duration, Ease i_Ease)
        {
            // SetUpdate(true) puts the fade on unscaled time, so a paused game with a timeScale of
            // 0 still shows it.
            CanvasGroup.DOFade(i_Alpha, i_Duration).SetEase(i_Ease).SetUpdate(true);
        }

        protected void AnimateScreenSize(Vector3 i_Size, float i_Duration, Ease i_Ease, TweenCallback i_OnComplete = null)
        {
            // With the default null, nothing runs at the end. Open and Close each pass their own
            // ending step.
            Screen.DOScale(i_Size, i_Duration).SetEase(i_Ease).SetUpdate(true).OnComplete(i_OnComplete);
        }

        #endregion
    }
}
