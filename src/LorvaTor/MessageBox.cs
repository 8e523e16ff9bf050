/*
 * Shows one queued message at a time on a MenuScreenBase screen. Open activates the object and
 * starts OpenCoroutine, which waits until the box is free and then claims it. It applies the text,
 * modal background, size, position and button listeners from the config, then animates open. Close
 * fades and shrinks the screen. OnScreenCloseEnd hides the content, frees the box, clears
 * listeners and runs the close-end callback. The config's four lifecycle callbacks fire at the
 * start and end of opening and closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace LorvaTor
{
    public class MessageBox : MenuScreenBase
    {
        #region Global Members

        [Header("References")]
        [NotNull, ReadOnly] public Text MessageText;
        [NotNull, ReadOnly] public Image Background;

        [Header("Callbacks")]
        [NotNull, ReadOnly] public Button Ok;
        [NotNull, ReadOnly] public Button Yes;
        [NotNull, ReadOnly] public Button No;
        [NotNull, ReadOnly] public Button Next;

        private Button[] _Buttons;

        [ShowInInspector, ReadOnly]
        private MessageBoxConfig CurrentMessageBoxConfig;
        [ShowInInspector,ReadOnly]
        private bool m_IsAvailable = true;

        #endregion

        #region MonoBehaviourn

        [BoxGroup("Debug"), Button]
        public override void OpenDebug()
        {
            // Opens a test message whose only visible button, Next, also closes it.
            Open("Test", Builder().SetClosingButtons(eMessageBoxButtons.Next).SetActiveButtons(eMessageBoxButtons.Next));
        }

        protected override int GetExecutionOrder()
        {
            return -2098;
        }

        #endregion

        #region Initialize

        /// <summary>
        /// Built lazily from the four button fields and rebuilt only when null or empty, so buttons
        /// reassigned after first use are not seen by clearAllListeners.
        /// </summary>
        private Button[] m_Buttons
        {
            get
            {
                if (_Buttons == null || _Buttons.Length == 0)
                {
                    _Buttons = new Button[] { Ok, Yes, No, Next };
                }

                return _Buttons;
            }
        }

        protected override void SetRefs()
        {
            base.SetRefs();
            // Background is the Image on the CanvasGroup's own object; the other references are
            // found by child name anywhere under it.
            Background = CanvasGroup.GetComponent<Image>();
            MessageText = CanvasGroup.transform.FindDeepChild<Text>("Message Text");
            Ok = CanvasGroup.transform.FindDeepChild<Button>("Ok Button");
            Yes = CanvasGroup.transform.FindDeepChild<Button>("Yes Button");
            No = CanvasGroup.transform.FindDeepChild<Button>("No Button");
            Next = CanvasGroup.transform.FindDeepChild<Button>("Next Button");
        }

        #endregion

        #region Local

        /// <summary>
        /// Reads CurrentMessageBoxConfig, so a config must already be set by OpenCoroutine; with
        /// animation off, both tweens get a zero duration.
        /// </summary>
        public override void Open()
        {
            OnScreenOpenStart();

            CanvasGroup.gameObject.SetActive(true);

            AnimateCanvasGroupAlpha(1,
                CurrentMessageBoxConfig.IsAnimateIn ? GroupAnimationInDuration : 0,
                GroupEaseIn);

            AnimateScreenSize(OpenedSize,
                CurrentMessageBoxConfig.IsAnimateIn ? ScreenAnimationInDuration : 0,
                ScreenEaseIn,
                OnScreenOpenEnd);
        }

        protected override void OnScreenOpenStart()
        {
            base.OnScreenOpenStart();
            CurrentMessageBoxConfig.OnOpenStartCallback.InvokeSafe();
        }

        protected override void OnScreenOpenEnd()
        {
            base.OnScreenOpenEnd();
            CurrentMessageBoxConfig.OnOpenEndCallback.InvokeSafe();
        }

        public override void Close()
        {
            OnScreenCloseStart();

            // Input is cut at once so buttons cannot be pressed again while the close animation
            // runs.
            CanvasGroup.interactable = false;

            AnimateCanvasGroupAlpha(0,
                CurrentMessageBoxConfig.IsAnimateOut ? GroupAnimationOutDuration : 0,
                GroupEaseOut);

            AnimateScreenSize(Vector3.zero,
                CurrentMessageBoxConfig.IsAnimateOut ? ScreenAnimationOutDuration : 0,
                ScreenEaseOut,
                OnScreenCloseEnd);
        }

        protected override void OnScreenCloseStart()
        {
            base.OnScreenCloseStart();
            CurrentMessageBoxConfig.OnCloseStartCallback.InvokeSafe();
        }

        protected override void OnScreenCloseEnd()
        {
            base.OnScreenCloseEnd();

            // Only the content is hidden: deactivating the box itself would stop a queued
            // OpenCoroutine.
            CanvasGroup.gameObject.SetActive(false);

            // Availability is restored before the close-end callback, so a box opened from that
            // callback starts at once instead of queueing.
            m_IsAvailable = true;
            clearAllListeners();

            CurrentMessageBoxConfig.OnCloseEndCallback.InvokeSafe();
        }

        public static MessageBoxConfig Builder()
        {
            // Default config: only Ok is shown, and every button closes the box.
            return new MessageBoxConfig(eMessageBoxButtons.Ok,
                eMessageBoxButtons.Ok | eMessageBoxButtons.Yes | eMessageBoxButtons.No | eMessageBoxButtons.Next);
        }

        public void Open(string i_Message)
        {
            Open(i_Message, Builder());
        }

        public void Open(string i_Message, MessageBoxConfig i_MessageBoxConfig)
        {
            // Unity cannot start a coroutine on an inactive object, so the box object is activated
            // first.
            gameObject.SetActive(true);
            StartCoroutine(OpenCoroutine(i_Message, i_MessageBoxConfig));
        }

        public IEnumerator OpenCoroutine(string i_Message, MessageBoxConfig i_MessageBoxConfig)
        {
            if (!m_IsAvailable)
            {
                /* queue it until it's available */
                yield return new WaitUntil(() => m_IsAvailable);
            }

            // Claims the box before any setup, so later Open calls wait in their own coroutines
            // until this message closes.
            m_IsAvailable = false;

            MessageText.text = i_Message;
            CurrentMessageBoxConfig = i_MessageBoxConfig;

            // Extras and buttons are set before Open so the new size, position and listeners apply
            // to this showing.
            SetMessageBoxExtras(i_MessageBoxConfig);
            SetButtons(i_MessageBoxConfig);

            Open();
        }

        public void SetMessageBoxExtras(MessageBoxConfig i_MessageBoxConfig)
        {
            SetBgModalActive(i_MessageBoxConfig.IsBgModalActive);
            SetSize(i_MessageBoxConfig.Size);
            SetPosition(i_MessageBoxConfig.LocalPosition);
        }

        public void SetBgModalActive(bool i_Active)
        {
            Background.enabled = i_Active;
        }

        /// <summary>
        /// A non-empty i_Message replaces the text; null is not equal to String.Empty, so a null
        /// message replaces it too.
        /// </summary>
        public void SetButtons(MessageBoxConfig i_MessageBoxConfig, string i_Message = "")
        {
            if (i_Message != String.Empty)
            {
                MessageText.text = i_Message;
            }

            // Listeners from the previous message are removed first, so callbacks do not pile up
            // across messages.
            clearAllListeners();
            addListener(Ok, i_MessageBoxConfig.OkButtonCallBack, eMessageBoxButtons.Ok, i_MessageBoxConfig);
            addListener(Yes, i_MessageBoxConfig.YesButtonCallBack, eMessageBoxButtons.Yes, i_MessageBoxConfig);
            addListener(No, i_MessageBoxConfig.NoButtonCallBack, eMessageBoxButtons.No, i_MessageBoxConfig);
            addListener(Next, i_MessageBoxConfig.NextButtonCallBack, eMessageBoxButtons.Next, i_MessageBoxConfig);
        }

        /// <summary>
        /// Listeners run in the order added: the config callback, then, for a closing button, Close
        /// and finally the button's own RemoveAllListeners. Visibility follows ActiveButtons; with
        /// ActiveButtons Ok and all four closing, only Ok shows and pressing it closes the box.
        /// </summary>
        private void addListener(Button i_Button, UnityAction i_ButtonCallback, eMessageBoxButtons i_ButtonType, MessageBoxConfig i_MessageBoxConfig)
        {
            i_Button.AddListener(i_ButtonCallback);

            if ((i_MessageBoxConfig.ClosingButtons & i_ButtonType) == i_ButtonType)
            {
                i_Button.AddListener(Close);
                i_Button.AddListener(i_Button.onClick.RemoveAllListeners);
            }

            i_Button.gameObject.SetActive((i_MessageBoxConfig.ActiveButtons & i_ButtonType) == i_ButtonType);
        }

        private void clearAllListeners()
        {
            foreach (var button in m_Buttons)
            {
                if (button != null)
                {
                    button.onClick.RemoveAllListeners();
                }
            }
        }

        /// <summary>
        /// OpenedSize is always stored for the next Open. With i_Animate the box is unavailable and
        /// not interactive until OnSetSizeEnd. With i_SetWithoutAnimation the scale changes at
        /// once. With neither, as from SetMessageBoxExtras, only the stored size changes.
        /// </summary>
        public void SetSize(float i_Size, bool i_Animate = false, bool i_SetWithoutAnimation = false)
        {
            OpenedSize = Vector3.one * i_Size;

            if (i_Animate)
            {
                m_IsAvailable = CanvasGroup.interactable = false;

                AnimateScreenSize(OpenedSize, ScreenAnimationInDuration, ScreenEaseIn, OnSetSizeEnd);
            }
            else if(i_SetWithoutAnimation)
            {
                Screen.localScale = Vector3.one * i_Size;
            }
        }

        private void OnSetSizeEnd()
        {
            m_IsAvailable = CanvasGroup.interactable = true;
        }

        public void SetPosition(Vector2 i_LocalPosition)
        {
            Screen.transform.localPosition = i_LocalPosition;
        }

        #endregion


        #region Debug

        [BoxGroup("Debug"), Button]
        void SetSize()
        {
            SetSize(Size, true, false);
        }

        [BoxGroup("Debug"), Button]
        void SetPosition()
        {
            SetPosition(Position);
        }

        /// <summary>
        /// Resets, then reapplies the inspector Size and Position, so the box ends at those values;
        /// with Size 2 it animates to scale 2.
        /// </summary>
        [BoxGroup("Debug"), Button]
        void ResetSizeAndPosition()
        {
            OpenedSize = Vector3.one;

            Screen.transform.localPosition = Vector2.zero;
            SetPosition();
            SetSize();
        }

        [BoxGroup("Debug"), Button]
        public void ToggleBgModal()
        {
            // Changes the current config itself, so a message must have been opened first.
            SetBgModalActive(CurrentMessageBoxConfig.ToggleBgModal().IsBgModalActive);
        }
        

        [BoxGroup("Debug")]
        public float Size = 1;
        [BoxGroup("Debug")]
        public Vector2 Position = Vector2.zero;

        #endregion
    }
}
